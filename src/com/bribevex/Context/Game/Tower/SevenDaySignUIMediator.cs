/*
 * Mediator for the sign-in screen. On registration it links the view's click signal to OnClick. It
 * also subscribes the view's RefreshTenSign and RefreshSevenSign to the matching signals of the
 * view's SignalManager, so either panel can be redrawn after a sign. Three buttons are mapped to
 * view handlers: close, ten-day sign and seven-day sign. OnRemove calls the base first, then
 * removes the same three listeners and sets the map to null.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace com.bribevex.Context.Game.Tower
{
    public class SevenDaySignUIMediator : TowerBaseUIMediator
    {
        [Inject]
        public SevenDaySignUIView View { get; set; }

        /// <summary>
        /// 打开界面注册
        /// </summary>
        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            View.SignalManager.ViewSignalManager.RefreshTenSignSignal.AddListener(View.RefreshTenSign);
            View.SignalManager.ViewSignalManager.RefreshSevenSignSignal.AddListener(View.RefreshSevenSign);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
            {
                { View.CloseBtn,()=>{View.CloseEvent();}},
                { View.TenSignBtn,()=>{View.TenSignBtnEvent();}},
                { View.SevenSignBtn,()=>{View.SevenSignBtnEvent();}}
            };
            base.OnRegister();
        }

        /// <summary>
        /// 删除监听
        /// </summary>
        public override void OnRemove()
        {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            View.SignalManager.ViewSignalManager.RefreshTenSignSignal.RemoveListener(View.RefreshTenSign);
            View.SignalManager.ViewSignalManager.RefreshSevenSignSignal.RemoveListener(View.RefreshSevenSign);
            ViewEventTriggerActions = null;
        }
    }
}
