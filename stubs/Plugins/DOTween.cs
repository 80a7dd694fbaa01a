// Stand-in for the DOTween plug-in (DG.Tweening): tweens and sequences really run on the engine clock
// (Time.deltaTime) from a hidden runner on a DontDestroyOnLoad object, ease, loop, reach their end values
// and call OnComplete. A tween whose target object is destroyed is killed silently.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Runs tweens and sequences on the engine clock from one hidden persistent runner, much as
    /// DOTween does, but this stub offers only four eases (Linear, OutQuad, InBack, OutBack), while
    /// DOTween has many more.
    /// </summary>
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease { Linear, OutQuad, InBack, OutBack }

    public abstract class Tween
    {
        internal float duration, delay, position;
        internal int loops = 1, completedLoops;
        internal Ease ease = Ease.OutQuad;
        internal bool playing = true, started, killed;
        internal TweenCallback onComplete;
        internal Sequence parent;

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        // Start values are read when the tween first runs (after its delay), as DOTween does.
        internal virtual void Startup() { }
        // Shows the state at time t (0..duration) of the current loop.
        internal abstract void Render(float t);
        internal virtual void LoopRestarted() { }
        internal virtual bool TargetGone { get { return false; } }
        internal virtual object Target { get { return null; } }

        // Moves to time t from the start (delay excluded); true once the last loop has ended.
        internal bool GoTo(float t)
        {
            if (!started) { started = true; Startup(); }
            if (TargetGone) { killed = true; return true; }
            if (duration <= 0f) { Render(0f); return true; }
            while (true)
            {
                float loopStart = completedLoops * duration;
                if (t < loopStart + duration) { Render(t - loopStart); position = t; return false; }
                Render(duration);
                completedLoops++;
                position = completedLoops * duration;
                if (loops >= 0 && completedLoops >= loops) return true;
                LoopRestarted();
            }
        }

        internal void Advance(float dt)
        {
            if (killed || !playing) return;
            if (delay > 0f)
            {
                delay -= dt;
                if (delay > 0f) return;
                dt = -delay;
                delay = 0f;
            }
            if (GoTo(position + dt))
            {
                bool gone = killed;
                killed = true;
                if (!gone) onComplete?.Invoke();
            }
        }

        internal static float Eased(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                case Ease.OutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
                default: return t * (2f - t);
            }
        }
    }

    public abstract class Tweener : Tween { }

    // A tween of one value from its start to an end value, through a getter and a setter.
    internal class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly T endValue;
        readonly object target;
        T startValue;

        internal TweenerCore(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
            DOTween.Register(this);
        }

        internal override bool TargetGone { get { return target is UnityEngine.Object o && o == null; } }
        internal override object Target { get { return target; } }
        internal override void Startup() { startValue = getter(); }
        internal override void Render(float t)
        {
            setter(duration <= 0f ? endValue : lerp(startValue, endValue, Eased(ease, t / duration)));
        }
    }

    public class Sequence : Tween
    {
        class Item
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
            public bool done;
        }

        readonly List<Item> items = new List<Item>();

        internal Sequence() { DOTween.Register(this); }

        Sequence Add(float at, Tween t, TweenCallback callback)
        {
            if (t != null)
            {
                t.parent = this;
                at += t.delay;
                t.delay = 0f;
                duration = Math.Max(duration, at + t.FullDuration);
            }
            else duration = Math.Max(duration, at);
            int i = items.FindLastIndex(x => x.at <= at) + 1;
            items.Insert(i, new Item { at = at, tween = t, callback = callback });
            return this;
        }

        public Sequence Append(Tween t) { return Add(duration, t, null); }
        public Sequence Insert(float atPosition, Tween t) { return Add(atPosition, t, null); }
        public Sequence AppendInterval(float interval) { duration += interval; return this; }
        public Sequence AppendCallback(TweenCallback callback) { return Add(duration, null, callback); }

        /// <summary>
        /// Children get the sequence's raw elapsed time, so a SetEase call on a Sequence has no
        /// effect in this stub. DOTween instead eases a whole sequence's timeline, which is Linear
        /// by default.
        /// </summary>
        internal override void Render(float to)
        {
            foreach (var item in items)
            {
                if (item.done || to < item.at) continue;
                if (item.callback != null) { item.done = true; item.callback(); continue; }
                var t = item.tween;
                if (t.killed) { item.done = true; continue; }
                if (t.GoTo(to - item.at))
                {
                    item.done = true;
                    if (!t.killed) t.onComplete?.Invoke();
                }
            }
        }

        // Each new loop replays the children from their start values.
        internal override void LoopRestarted()
        {
            foreach (var item in items)
            {
                item.done = false;
                if (item.tween != null) { item.tween.position = 0f; item.tween.completedLoops = 0; item.tween.killed = false; }
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static Runner runner;

        // The hidden component that ticks every running tween once per frame.
        class Runner : MonoBehaviour
        {
            void Update()
            {
                foreach (var t in tweens.ToArray())
                {
                    if (t.parent != null) continue;
                    try { t.Advance(Time.deltaTime); }
                    catch (Exception e) { t.killed = true; EngineLoop.Report(e); }
                }
                tweens.RemoveAll(t => t.killed || t.parent != null);
            }
        }

        internal static void Register(Tween t)
        {
            if (runner == null)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<Runner>();
            }
            tweens.Add(t);
        }

        public static Sequence Sequence() { return new Sequence(); }

        // Kills the running tweens of the target, without their OnComplete.
        internal static void Kill(object target)
        {
            foreach (var t in tweens)
            {
                if (t.Target == target) t.killed = true;
            }
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return On(null, getter, setter, endValue, duration, LerpF);
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return On(null, getter, setter, endValue, duration, LerpV3);
        }

        internal static float LerpF(float a, float b, float t) { return a + (b - a) * t; }

        internal static Vector3 LerpV3(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        internal static Color LerpColor(Color a, Color b, float t)
        {
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        internal static Tweener On<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            return new TweenerCore<T>(target, getter, setter, endValue, duration, lerp);
        }
    }

    // Settings and controls, chainable on any tween.
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T Play<T>(this T t) where T : Tween { t.playing = true; return t; }
        public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }
    }

    // The DO* shortcuts src calls, on transforms and UI.
    public static class ShortcutExtensions
    {
        public static void DOKill(this Component target)
        {
            DOTween.Kill(target);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.On(target, () => target.position, v => target.position = v, endValue, duration, DOTween.LerpV3);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.On(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, DOTween.LerpV3);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.On(target, () => target.localPosition.y, y => { var p = target.localPosition; p.y = y; target.localPosition = p; },
                endValue, duration, DOTween.LerpF);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.On(target, () => target.localScale, v => target.localScale = v, endValue, duration, DOTween.LerpV3);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        // Turns to the given euler angles the short way round on each axis.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.On(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, (a, b, t) =>
            {
                Vector3 d = b - a;
                d = new Vector3(Short(d.x), Short(d.y), Short(d.z));
                return DOTween.LerpV3(a, a + d, t);
            });
        }

        static float Short(float angle)
        {
            angle %= 360f;
            if (angle > 180f) angle -= 360f;
            if (angle < -180f) angle += 360f;
            return angle;
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return DOTween.On(target, () => target.anchoredPosition.y, y => { var p = target.anchoredPosition; p.y = y; target.anchoredPosition = p; },
                endValue, duration, DOTween.LerpF);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.On(target, () => target.color.a, a => { var c = target.color; c.a = a; target.color = c; },
                endValue, duration, DOTween.LerpF);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.On(target, () => target.color, c => target.color = c, endValue, duration, DOTween.LerpColor);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.On(target, () => target.alpha, a => target.alpha = a, endValue, duration, DOTween.LerpF);
        }
    }
}
