/*
 * Binds the red-coin popup's three buttons to view methods: single claim, triple claim and close.
 * Clicks arrive through the view's OnClickSignal and go to the inherited OnClick. OnRemove runs
 * base cleanup first, then unhooks that listener and drops the button map.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using strange.extensions.mediation.impl;

namespace com.bribevex.Context.Game.Tower
{
    public class GetRedCoinUIMediator : TowerBaseUIMediator
    {
        [Inject] public GetRedCoinUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            // The map is built before base.OnRegister is called.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
            {
                { View.RecBtn,()=> { View.RecRedEvent(); } },
                { View.ThreeRecBtn,()=> View.ThreeRecRedEvent()},
                { View.CloseBtn,()=> View.CloseEvent()}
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
