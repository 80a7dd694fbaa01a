/*
 * Connects the red packet popup's buttons: btnGet calls GetEvent and btnWaitGet calls
 * WaitGetEvent. The map is built before base.OnRegister. OnRemove runs base cleanup first, then
 * unhooks OnClick and clears the map.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using strange.extensions.mediation.impl;

namespace com.bribevex.Context.Game.Tower
{
    public class GetRedPacketUIMediator : TowerBaseUIMediator
    {
        [Inject] public GetRedPacketUIView View { get; set; }
        
        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
            {
                { View.btnWaitGet,()=> View.WaitGetEvent()},
                { View.btnGet,()=> View.GetEvent()},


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
