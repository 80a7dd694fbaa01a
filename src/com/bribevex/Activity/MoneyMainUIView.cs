using com.bribevex.Common;
using com.bribevex.Context.Game.Activity;
using com.bribevex.Context.Game.RedPacket;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using UnityEngine.UI;

namespace com.bribevex.Activity
{
    /// <summary>
    /// The wallet: the red-packet balance; the draw (withdrawal) and the last draw's record open
    /// on the red-packet dialog's panels.
    /// </summary>
    public class MoneyMainUIView : ActivityBaseUIView
    {
        [AutoUIInject("Panel/Close")]
        public EventTriggerListener Close;
        [AutoUIInject("Panel/Money")]
        public Text Money;
        [AutoUIInject("Panel/TiXian")]
        public EventTriggerListener TiXian;
        [AutoUIInject("Panel/Record")]
        public EventTriggerListener Record;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            RefreshMoney(Singleton<RedPacketModel>.Instance.PlayerMoney);
        }

        public void RefreshMoney(float money)
        {
            Money.text = ManagerMediator.TextDict.GetString(TextDictType.Yuan, money);
        }

        // The tip panel goes on to the form when the balance reaches the limit.
        public void OpenRedPacketPanel(OpenRedPacketPanelType panelType)
        {
            if (OpenRedPacketPanelType.RecordInfoPanel == panelType && null == Singleton<RedPacketModel>.Instance.LastCashRecord)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("暂无提现记录");
                return;
            }
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
            {
                UIName = UIDefine.Name.RedPacketMain,
                ShowParams = new object[] { panelType, 0f },
            });
        }
    }
}
