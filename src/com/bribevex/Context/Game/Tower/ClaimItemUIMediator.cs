/*
 * Connects the claim-item panel's six buttons to their actions. Close dispatches the shared close
 * signal with the view's UIName and then plays the close sound. Each claim button calls its
 * matching view method and then plays the button sound. Removal undoes registration: base cleanup
 * first, then the click listener is unhooked and the map is cleared.
 */
using com.bribevex.ChannelSDK;
using System.Collections.Generic;
using com.bribevex.Common;
using UnityEngine;
using strange.extensions.mediation.impl;
using System;

namespace com.bribevex.Context.Game.Tower
{
    public class ClaimItemUIMediator : TowerBaseUIMediator
    {
        [Inject]
        public ClaimItemUIView View { set; get; }      

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);

            // Keys are the view's EventTriggerListener buttons. The map is filled before
            // base.OnRegister runs, in the same order the skin-change mediator uses. View calls
            // run before the sound, except Close, which dispatches before playing.
            ViewEventTriggerActions = new Dictionary<SDK.UI.EventTriggerListener, Action>
            {
                {View.CloseBtn, () => { UISignalManager.CloseUISignal.Dispatch(View.UIName);ManagerMediator.AudioManager.PlayAudio(AudioId.Close); }},
                {View.DoubleClaimBtn, () => { View.DoubleClaimClick();ManagerMediator.AudioManager.PlayAudio(AudioId.Button); }},
                {View.SingleClaimBtn, () => { View.SingleClaimClick();ManagerMediator.AudioManager.PlayAudio(AudioId.Button); }},
                {View.FiveClaimBtn, () => { View.FiveClaimClick(); ManagerMediator.AudioManager.PlayAudio(AudioId.Button);}},
                {View.TenClaimBtn, () => { View.TenClaimClick();ManagerMediator.AudioManager.PlayAudio(AudioId.Button); }},
                {View.HasClaimedBtn, () => { View.HasClaimedClick();ManagerMediator.AudioManager.PlayAudio(AudioId.Button); }},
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
