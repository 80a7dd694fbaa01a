/*
 * Mediators for the two cash-out screens, built the same way. OnRegister connects the view's click
 * signal to the base OnClick, fills ViewEventTriggerActions with button-to-handler entries and
 * then calls base.OnRegister. OnRemove calls base.OnRemove first, removes the same listeners and
 * sets the map to null. TiXianDesUIMediator maps only the close button. TiXianUIMediator maps ten
 * buttons and subscribes its view to three TowerSignalManager signals, so redraws requested
 * elsewhere, such as a CashElement click, reach the open view.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace com.bribevex.Context.Game.Tower
{
    public class TiXianDesUIMediator : TowerBaseUIMediator
    {
        [Inject]
        public TiXianDesUIView View { get; set; }

        /// <summary>
        /// 打开界面注册
        /// </summary>
        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
           
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
            {
                { View.CloseBtn,()=>{View.CloseEvent();}},
                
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
          
            ViewEventTriggerActions = null;
        }
    }
    public class TiXianUIMediator : TowerBaseUIMediator
    {
        [Inject]
        public TiXianUIView View { get; set; }

        /// <summary>
        /// 打开界面注册
        /// </summary>
        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            // RefreshCashListSignal is the signal CashElement.ClickEvent dispatches. The two tab
            // signals redraw the red-coin values and the second-tab amount without switching tabs.
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshCashListSignal.AddListener(View.RefreshCashList);
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshTiXianTab1Signal.AddListener(View.RefreshTab1Con);
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshTiXianTab2Signal.AddListener(View.RefreshLingHuaMoney);
            // GetMoneyBtn and MoneyBtn share GetMoneyBtnEvent. The argument 1 or 2 picks the
            // report tag, and 2 also hides the MoneyNotEnough popup that holds MoneyBtn.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
            {
                { View.CloseBtn,()=>{View.CloseEvent();}},
                { View.DesBtn,()=>{View.DesBtnEvent();}},
                { View.RecordBtn,()=>{View.RecordBtnEvent();}},
                { View.Tab1Btn,()=>{View.Tab1BtnEvent();}},
                { View.Tab2Btn,()=>{View.Tab2BtnEvent();}},
                { View.RefreshBtn,()=>{View.RefreshBtnEvent();}},
                { View.GetMoneyBtn,()=>{View.GetMoneyBtnEvent(1);}},
                { View.CashBtn,()=>{View.CashBtnEvent();}},
                { View.MoneyBtn,()=>{View.GetMoneyBtnEvent(2);}},
                { View.VideoBtn,()=>{View.VideoBtnEvent();}}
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
            // Each RemoveListener names the same view method added in OnRegister; the signals
            // belong to a singleton, so a listener left behind would keep pointing at this view.
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshCashListSignal.RemoveListener(View.RefreshCashList);
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshTiXianTab1Signal.RemoveListener(View.RefreshTab1Con);
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshTiXianTab2Signal.RemoveListener(View.RefreshLingHuaMoney);
            ViewEventTriggerActions = null;
        }
    }
}
