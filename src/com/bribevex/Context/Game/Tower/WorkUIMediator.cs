/*
 * Connects WorkUIView to tower signals. On register it subscribes the view's refresh and
 * coin-effect methods and maps the close button. On remove it unsubscribes both and clears the
 * map.
 */
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.mediation.impl;
using com.bribevex.Common;
using com.bribevex.SDK;
using System;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Tower
{
    public class WorkUIMediator : TowerBaseUIMediator
    {
        [Inject]
        public WorkUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshWorkViewSignal.AddListener(View.RefreshWork);
            // WorkRewardEffectSignal drives View.RewardEffect, so its payload is the integer
            // amount shown as "+N".
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.WorkRewardEffectSignal.AddListener(View.RewardEffect);

            // Only the close button is mapped here; the job buttons belong to WorkElement rows,
            // which set their own click handlers.
            ViewEventTriggerActions = new System.Collections.Generic.Dictionary<EventTriggerListener, Action>
            {
                { View.CloseBtn , () => { View.CloseEvent(); } },
            };

            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshWorkViewSignal.RemoveListener(View.RefreshWork);
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.WorkRewardEffectSignal.RemoveListener(View.RewardEffect);
            View.OnClickSignal.RemoveListener(OnClick);
            ViewEventTriggerActions = null;
        }
    }
}
