/*
 * Mediator for the red-coin record popup. On registration it links the view's click signal to the
 * base OnClick and maps the close button to the view's CloseEvent, then calls the base. On removal
 * it calls the base first, detaches the click listener and clears the button map.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace com.bribevex.Context.Game.Tower
{
    public class RedPackRecordUIMediator : TowerBaseUIMediator
    {
        [Inject]
        public RedPackRecordUIView View { get; set; }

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
}
