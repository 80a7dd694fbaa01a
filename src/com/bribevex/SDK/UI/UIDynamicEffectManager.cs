using System.Collections.Generic;
using com.bribevex.SDK.UI.UIAnimation;
using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// Short UI effects (floating texts...) opened by name; each removes itself when it ends.
    /// </summary>
    public class UIDynamicEffectManager
    {
        private readonly Transform _root;
        private readonly List<UIDynamicEffect> _effects = new List<UIDynamicEffect>();

        public UIDynamicEffectManager(Transform root)
        {
            _root = root;
        }

        // The effect is made when Play is called, under parent (or this manager's root).
        public UIDynamicEffect Open(UIDynamicEffectName name, Transform parent)
        {
            _effects.RemoveAll(e => !e.Active);
            UIDynamicEffect effect = new UIDynamicEffect(name, parent != null ? parent : _root);
            _effects.Add(effect);
            return effect;
        }

        public void Destroy(IUIDynamicEffectController effect)
        {
            UIDynamicEffect own = effect as UIDynamicEffect;
            if (own != null)
            {
                own.Destroy();
                _effects.Remove(own);
            }
        }

        public void Clear()
        {
            foreach (UIDynamicEffect effect in _effects)
            {
                effect.Destroy();
            }
            _effects.Clear();
        }
    }
}
