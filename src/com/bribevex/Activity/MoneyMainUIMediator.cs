/*
 * Wires the wallet screen. Close plays the close sound and closes this UI by name, the draw and
 * record buttons open the red-packet dialog on the matching panel, and two refresh signals keep
 * the shown balance current.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.Game.Activity;
using com.bribevex.Context.Game.RedPacket;
using com.bribevex.SDK.UI;

namespace com.bribevex.Activity
{
    /// <summary>
    /// Mediator of the MoneyMain screen.
    /// </summary>
    public class MoneyMainUIMediator : ActivityBaseUIMediator
    {
        [Inject]
        public MoneyMainUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            // The red-packet refresh signal carries the amount and goes straight to the view,
            // while the money refresh signal has no payload, so RefreshMoney reads the balance
            // from the red-packet model.
            SignalManager.ViewSignalManager.RedPacketRefreshSignal.AddListener(View.RefreshMoney);
            SignalManager.ViewSignalManager.MoneyRefreshSignal.AddListener(RefreshMoney);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                { View.Close, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    }
                },
                { View.TiXian, () => View.OpenRedPacketPanel(OpenRedPacketPanelType.TipPanel) },
                { View.Record, () => View.OpenRedPacketPanel(OpenRedPacketPanelType.RecordInfoPanel) },
            };
            base.OnRegister();
        }

        public override void OnRemove()
        {
            // Removes exactly the three listeners added on register, using the same handlers, and
            // drops the click table.
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            SignalManager.ViewSignalManager.RedPacketRefreshSignal.RemoveListener(View.RefreshMoney);
            SignalManager.ViewSignalManager.MoneyRefreshSignal.RemoveListener(RefreshMoney);
            ViewEventTriggerActions = null;
        }

        private void RefreshMoney()
        {
            View.RefreshMoney(Singleton<RedPacketModel>.Instance.PlayerMoney);
        }
    }
}
