/*
 * Connects the phone-chip activity screen to the game. On register it subscribes the view's click
 * signal and two view-signal channels, and on remove it takes the same three away. It also maps
 * each tappable element to an action. A draw reply recounts the spins and starts the wheel; a
 * sign-in reply refreshes the daily row and tells the chip icon to refresh. Exchange only compares
 * the collected count with the configured threshold and shows a prompt.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.Game.Activity;
using com.bribevex.SDK.UI;

namespace com.bribevex.Activity
{
    /// <summary>
    /// The phone-chip screen's buttons, and the server's sign-in and draw replies to the view.
    /// </summary>
    public class ChipMainUIMediator : ActivityBaseUIMediator
    {
        [Inject]
        public ChipMainUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            SignalManager.ViewSignalManager.StartChipTurnSignal.AddListener(OnDraw);
            SignalManager.ViewSignalManager.RefreshChipDailySignSignal.AddListener(OnSign);
            // The rules, close-rules, address and exchange entries only open panels or show
            // prompts, while the video, spin and sign-in entries hand off to the view's own
            // handlers.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                { View.Quit, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
                        View.TurntableEvent(false);
                    }
                },
                { View.GuiZe, () => View.GongLue.SetActiveSilent(true) },
                { View.GongLueClose, () => View.GongLue.SetActiveSilent(false) },
                { View.Address, () => Exchange(false) },
                { View.DuiHuan, () => Exchange(false) },
                { View.RedDuiHuan, () => Exchange(true) },
                { View.ShiPinVideo, View.MoreChouJiangVideoEvent },
                { View.StartTurn, View.StartTurntableEvent },
                { View.DailySignQianDao, View.DailySignQianDaoEvent },
            };
            base.OnRegister();
        }

        public override void OnRemove()
        {
            // Teardown mirrors OnRegister: every listener added there is removed here, and the
            // click table is dropped.
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            SignalManager.ViewSignalManager.StartChipTurnSignal.RemoveListener(OnDraw);
            SignalManager.ViewSignalManager.RefreshChipDailySignSignal.RemoveListener(OnSign);
            ViewEventTriggerActions = null;
        }

        // The reply carries the new draw count, so the spins left are counted again first.
        private void OnDraw(GCPhoneDraw gcPhoneDraw)
        {
            View.SetChouJiangNums();
            View.StartLottery(gcPhoneDraw);
        }

        private void OnSign(int dayIndex)
        {
            View.RefreshDaily(dayIndex);
            SignalManager.ViewSignalManager.RefreshPhoneChipIconSignal.Dispatch();
        }

        // Chips are exchanged by customer service once enough are collected.
        private void Exchange(bool isRedChip)
        {
            PhoneChipServerData data = Model.serverActivityData.phoneChipServerData;
            GameConstantsConfig config = ManagerMediator.ConfigManager.GameConstantsConfig;
            // Each chip kind has its own threshold, and reaching it counts as enough; with a limit
            // of 10, holding exactly 10 phone chips passes and 9 does not.
            bool isEnough = isRedChip ? data.redChip >= config.RED_PACKET_FRAGMENT_EXCHANGE_MAX_NUM : data.phoneChip >= config.PHONE_FRAGMENT_EXCHANGE_MAX_NUM;
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            UISignalManager.ShowPromptSignal.Dispatch(isEnough ? "请联系客服兑换" : ManagerMediator.TextDict.GetString(TextDictType.Insufficient));
        }
    }
}
