/*
 * Keeps one effect's name and parent until Play makes the GameObject; Active then tracks that
 * object, and the manager drops effects whose Active is false.
 */
using System;
using com.bribevex.Common;
using com.bribevex.SDK.UI.UIAnimation;
using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// One opened effect: Play makes it from Resources/UI/DynamicEffect/<name>, hands it to the
    /// caller to fill in, and destroys it after LifeTime seconds.
    /// </summary>
    public class UIDynamicEffect : IUIDynamicEffectController
    {
        public const float LifeTime = 1.5f;

        private readonly UIDynamicEffectName _name;
        private readonly Transform _parent;
        private GameObject _effect;

        public UIDynamicEffect(UIDynamicEffectName name, Transform parent)
        {
            _name = name;
            _parent = parent;
        }

        public bool Active
        {
            // Unity's overloaded == also reports a destroyed object as null, so this turns false
            // once the timed Destroy has run.
            get { return _effect != null; }
        }

        public void Play(Action<GameObject> onShow)
        {
            GameObject prefab = Resources.Load<GameObject>("UI/DynamicEffect/" + _name);
            if (prefab == null)
            {
                // A missing prefab leaves Active false, and onShow is not called.
                return;
            }
            _effect = UnityEngine.Object.Instantiate(prefab, _parent, false);
            if (onShow != null)
            {
                onShow(_effect);
            }
            // The timer starts after onShow, so the caller fills the effect in first.
            UnityEngine.Object.Destroy(_effect, LifeTime);
        }

        /// <summary>
        /// Removes the effect at once instead of waiting out LifeTime.
        /// </summary>
        public void Destroy()
        {
            GameObjectHelper.DestroyImmediate(_effect);
            _effect = null;
        }
    }
}
