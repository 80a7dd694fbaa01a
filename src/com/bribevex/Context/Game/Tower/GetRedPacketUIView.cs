/*
 * A red packet popup with two buttons. Get tries to show a video red packet and Wait only closes.
 * Both buttons close the popup and store the choice in the model's isGetRedPacketViewOpen flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using com.bribevex.Context.UI;
using strange.extensions.signal.impl;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.ChannelSDK;
using Spine.Unity;
using com.bribevex.Context.Game.RedPacket;

namespace com.bribevex.Context.Game.Tower
{
    public class GetRedPacketUIView : TowerBaseUIView
    {
        [AutoUIInject("Panel/btnGet")]
        public EventTriggerListener btnGet;
        [AutoUIInject("Panel/btnWaitGet")]
        public EventTriggerListener btnWaitGet;
        /// <summary>
        /// Blocks repeat get attempts; only the time check in GetEvent clears it.
        /// </summary>
        private bool IsClickOpen;
        
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
        }

        public void GetEvent()
        {

            Model.isGetRedPacketViewOpen = true;
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.GetRedPacket);
     
            // Reopens the gate once server time is more than 15000 past the RedPacketModel's last
            // open click. Inside that window, another press only sets the flag and closes the
            // popup.
            if (ManagerMediator.SystemTimeManager.ServerTime - Singleton<RedPacketModel>.Instance.LastClickRedOpenTime > 15000L)
            {
                IsClickOpen = false;
            }
            if (IsClickOpen)
            {
                return;
            }

            IsClickOpen = true;
            // A shown video red packet destroys the current drop; otherwise a wait prompt appears.
            if (Model.ShowVideoRedPacket())
            {
                SignalManager.ViewSignalManager.DestoryCrtDropSinal.Dispatch();
            }
            else
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.WaitRedPacket));
            }
        }

        public void WaitGetEvent()
        {
            Model.isGetRedPacketViewOpen = false;
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.GetRedPacket);

        }

    }
}
