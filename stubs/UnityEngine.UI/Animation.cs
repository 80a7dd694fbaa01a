// Stand-in for Unity's Animation, AnimationClip, AnimationState, Animator and ParticleSystem: they hold
// their values and play nothing.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only Loop is defined here; Unity's WrapMode also has Once, PingPong, ClampForever and
    /// Default.
    /// </summary>
    public enum WrapMode { Loop = 2 }

    public class AnimationClip : Object
    {
        public WrapMode wrapMode { get; set; }
        /// <summary>
        /// length is always 0 in this stub, unlike Unity, which gives the clip's duration in
        /// seconds.
        /// </summary>
        public float length { get; }
    }

    public class AnimationState
    {
        internal AnimationState(AnimationClip clip) { this.clip = clip; }
        public AnimationClip clip { get; private set; }
        public string name { get { return clip.name; } }
        public float speed { get; set; } = 1f;
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        AnimationClip current;

        // On a placeholder object the clips of the missing asset come into being when asked for by name.
        AnimationState State(string name)
        {
            var s = states.Find(x => x.name == name);
            if (s == null && gameObject.placeholder)
                states.Add(s = new AnimationState(new AnimationClip { name = name }));
            return s;
        }

        public AnimationClip clip
        {
            get { return current ?? (current = State(gameObject.name)?.clip); }
            set { current = value; if (value != null && !states.Exists(x => x.clip == value)) states.Add(new AnimationState(value)); }
        }
        public AnimationClip GetClip(string name) { return State(name)?.clip; }
        public bool Play() { return clip != null; }
        public bool Play(string animation) { return State(animation) != null; }
        public void CrossFade(string animation) { }
        public void Stop() { }
        public void Rewind() { }
        public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
    }

    public class Animator : Behaviour
    {
        public void Play(string stateName, int layer, float normalizedTime) { }
    }

    public class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public float constantMin { get; set; }
            public float constantMax { get; set; }
        }

        public struct MinMaxGradient
        {
            public Color colorMin { get; set; }
            public Color colorMax { get; set; }
        }

        public class MainModule
        {
            public int maxParticles { get; set; } = 1000;
            public MinMaxGradient startColor { get; set; }
            public float simulationSpeed { get; set; } = 1f;
            public float startSize { get; set; } = 1f;
            public MinMaxCurve startSpeed { get; set; }
        }

        public class ShapeModule
        {
            public float radius { get; set; } = 1f;
        }

        public class LimitVelocityOverLifetimeModule
        {
            public float dampen { get; set; }
        }

        /// <summary>
        /// The modules are classes here; in Unity they are structs whose setters write straight
        /// through to the particle system.
        /// </summary>
        public MainModule main { get; } = new MainModule();
        public ShapeModule shape { get; } = new ShapeModule();
        public LimitVelocityOverLifetimeModule limitVelocityOverLifetime { get; } = new LimitVelocityOverLifetimeModule();

        public void Play() { }
        public void Stop() { }
    }
}
