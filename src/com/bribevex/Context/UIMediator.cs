using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using strange.extensions.mediation.impl;

namespace com.bribevex.Context
{
    /// <summary>
    /// Base of every screen mediator: OnClick, added to the view's OnClickSignal, runs the action
    /// mapped to the clicked listener in ViewEventTriggerActions.
    /// </summary>
    public class UIMediator : Mediator
    {
        public UISignalManager UISignalManager
        {
            get { return Singleton<UISignalManager>.Instance; }
        }

        public Dictionary<EventTriggerListener, Action> ViewEventTriggerActions { get; set; }

        /// <summary>
        /// Subclasses fill ViewEventTriggerActions first; a mapped listener that no injection wired
        /// is wired here to the view's OnClick.
        /// </summary>
        public override void OnRegister()
        {
            UIView view = GetComponent<UIView>();
            if (null == view || null == ViewEventTriggerActions)
            {
                return;
            }
            foreach (EventTriggerListener listener in ViewEventTriggerActions.Keys)
            {
                if (null != listener && null == listener.OnClickDelegate)
                {
                    listener.OnClickDelegate = view.OnClick;
                }
            }
        }

        public void OnClick(EventTriggerListener listener)
        {
            Action action;
            if (null != listener && null != ViewEventTriggerActions && ViewEventTriggerActions.TryGetValue(listener, out action) && null != action)
            {
                action();
            }
        }
    }
}
