/*
 * Mediator for the more-gold popup. Its button map is empty because the view wires both buttons
 * directly through OnClickDelegate.
 */
using com.bribevex.Common;
using strange.extensions.mediation.impl;
using com.bribevex.SDK.UI;
using System.Collections.Generic;
using System;

namespace com.bribevex.Context.Game.Tower
{
    public class MoreGoldUIMediator : TowerBaseUIMediator
    {
        [Inject] public MoreGoldUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>();
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            ViewEventTriggerActions = null;
        }
    }
}
