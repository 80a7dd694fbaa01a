/*
 * Wires the anti-addiction prompt to its actions: OnRegister subscribes to the view's click signal
 * and maps the view's Sure trigger to an action that dispatches a close for this UI and then calls
 * QuitApp on the PlatformDevice singleton, both before the base registration runs. OnRemove runs
 * the base removal first, then unsubscribes and drops the map.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Player
{
    public class AntiAddictionUIMediator : PlayerBaseUIMediator
    {
        [Inject]
        public AntiAddictionUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                { View.Sure, (() =>
                {
                    UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    UnitySingletonPersistent< PlatformDevice>.Instance.QuitApp();
                })}
            
            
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
