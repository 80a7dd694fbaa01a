using System;
using com.bribevex.Common;
using UnityEngine;
using UnityEngine.EventSystems;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// Base of element components whose [AutoUIInject] fields are filled from their own
    /// hierarchy, once, when they wake or are first touched.
    /// </summary>
    public class AutoInjectUI : MonoBehaviour, IAutoInjectUI
    {
        private bool _isUIInjected;

        /// <summary>
        /// The view or element this element was injected into; clicks not handled here go there.
        /// </summary>
        public IAutoInjectUI Owner { get; set; }

        public Transform Transform
        {
            get { return transform; }
        }

        public RectTransform RectTransform
        {
            get { return GetComponent<RectTransform>(); }
        }

        protected virtual void Awake()
        {
            InjectUI();
        }

        public void InjectUI()
        {
            if (_isUIInjected)
            {
                return;
            }
            _isUIInjected = true;
            AutoUIInjector.Inject(this, transform, this);
        }

        public virtual void OnClick(GameObject go, PointerEventData eventData)
        {
            if (null != Owner)
            {
                Owner.OnClick(go, eventData);
            }
        }

        /// <summary>
        /// The element of type T on go (added when missing), with its fields injected.
        /// </summary>
        public static T TouchAutoInjectUI<T>(GameObject go) where T : AutoInjectUI
        {
            return (T)TouchAutoInjectUI(go, typeof(T));
        }

        public static AutoInjectUI TouchAutoInjectUI(GameObject go, Type type)
        {
            AutoInjectUI element = (AutoInjectUI)go.GetComponent(type);
            if (null == element)
            {
                element = (AutoInjectUI)go.AddComponent(type);
            }
            element.InjectUI();
            return element;
        }
    }
}
