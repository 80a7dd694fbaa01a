/*
 * Connects WalletUIView to the rest of the game. On register it listens for the view's click
 * signal and the tower refresh-wallet signal, and maps the five view buttons to their handlers. On
 * remove it undoes the same hookups and drops the map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.mediation.impl;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Tower
{
    public class WalletUIMediator : TowerBaseUIMediator
    {
        [Inject]
        public WalletUIView View { get; set; }


        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshWalletInfoSignal.AddListener(View.RefreshWalletInfo);

            // The button map is filled before base.OnRegister runs, and OnRemove clears it only
            // after base.OnRemove has run.
            ViewEventTriggerActions = new System.Collections.Generic.Dictionary<EventTriggerListener, Action>
            {
                { View.CloseBtn , () => { View.CloseEvent(); } },
                { View.PlanBtn , () => { View.PlanBtnEvent(); } },
                { View.WorkBtn , () => { View.WorkBtnEvent(); } },
                { View.FreeBtn , () => { View.FreeBtnEvent(); } },
                { View.VideoBtn , () => { View.VideoBtnEvent(); } },
            };

            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            // Removing with the same method group matches the earlier AddListener, because
            // delegates to one method on one target compare equal.
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshWalletInfoSignal.RemoveListener(View.RefreshWalletInfo);
            View.OnClickSignal.RemoveListener(OnClick);
            ViewEventTriggerActions = null;
        }
    }
}
