/*
 * Connects the skin-change panel's buttons to its view. On registration it maps the close button
 * and the two tab buttons to view methods, then calls the base registration. On removal it calls
 * the base cleanup, unhooks the click listener and drops the map.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Tower
{
    public class ChangeSkinUIMediator : TowerBaseUIMediator
    {
        [Inject]
        public ChangeSkinUIView View { set; get; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);

            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
            {
                {View.CloseBtn, () => { View.CloseEvent(); }},
                {View.Tab1Btn, View.Tab1BtnEvent},
                {View.Tab2Btn, View.Tab2BtnEvent},
            };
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
