using com.bribevex.Common;
using UnityEngine;
using UnityEngine.EventSystems;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// A part of a view built on one Transform (not a component): its [AutoUIInject] fields are
    /// filled from that Transform, and its clicks go to the delegate it was given.
    /// </summary>
    public class UIElementView : IAutoInjectUI
    {
        private readonly EventTriggerListener.PointerDelegate _onClickDelegate;

        public Transform Transform { get; private set; }

        public RectTransform RectTransform
        {
            get { return Transform.GetComponent<RectTransform>(); }
        }

        public UIElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate)
        {
            Transform = elementViewTransform;
            _onClickDelegate = onClickDelegate;
            AutoUIInjector.Inject(this, elementViewTransform, this);
        }

        public void OnClick(GameObject go, PointerEventData eventData)
        {
            if (null != _onClickDelegate)
            {
                _onClickDelegate(go, eventData);
            }
        }
    }
}
