/*
 * Binds the settings popup's close, music and effect buttons to CloseEvent, MusicEvent and
 * EffectEvent on the view. Clicks arrive through OnClickSignal to OnClick. The map is set up
 * before base.OnRegister and cleared, with the listener, after base.OnRemove.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using strange.extensions.mediation.impl;

namespace com.bribevex.Context.Game.Tower
{
    public class SettingUIMediator : TowerBaseUIMediator
    {
        [Inject] public SettingUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
            {
                { View.CloseBtn,()=>View.CloseEvent() },
                { View.MusicBtn,()=>View.MusicEvent()},
                { View.EffectBtn,()=>View.EffectEvent()},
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
