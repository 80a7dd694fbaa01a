/*
 * One withdrawal row of the wallet list. Refresh takes a 1-based row number, reads the matching
 * walletCashData entry and the player's paperMoneyLevel from TowerModel, and sets the level label,
 * amount label and button sprite. A click re-checks the same level rule. Only row 1 can go on to
 * send a withdrawal request, and only if the player's payment list does not already hold 1.
 */
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Tower
{
    public class WalletElement : AutoInjectUI
    {
        [AutoUIInject("Icon/Level")]
        public LinkImageText Level = null;
        /// <summary>
        /// Icon and CashBtn are injected from the same CashBtn node, so the sprite change lands on
        /// the clickable button itself.
        /// </summary>
        [AutoUIInject("CashBtn")]
        public Image Icon = null;
        [AutoUIInject("CashBtn")]
        public EventTriggerListener CashBtn = null;
        [AutoUIInject("CashBtn/Text")]
        public LinkImageText CashText = null;
        WalletUIView walletView = null;
        int index = 0;

        public void Refresh(WalletUIView _walletView , int _index)
        {
            walletView = _walletView;
            index = _index;
            // Row numbers start at 1 while walletCashData is 0-based, so row 1 reads entry 0.
            Level.text = string.Format("{0}级" , Singleton<TowerModel>.Instance.walletCashData[_index - 1].level);
            CashText.text = string.Format("提现{0}元" , Singleton<TowerModel>.Instance.walletCashData[_index - 1].money);

            // Rows whose level the player has reached get Buttun_01, others get Buttun_02; player
            // level 3 against an entry of level 5 shows Buttun_02.
            if (Singleton<TowerModel>.Instance.playerInfo.intData.paperMoneyLevel >= 
                Singleton<TowerModel>.Instance.walletCashData[_index - 1].level)
            {
                Icon.SetSprite(SpriteId.Buttun_01);
            }
            else
            {
                Icon.SetSprite(SpriteId.Buttun_02);
            }

            // Only row 1 is checked against paymentList; a match overrides the amount text and
            // forces Buttun_02 even when the level is reached.
            if (_index == 1)
            {
                for (int i = 0; i < Singleton<TowerModel>.Instance.playerInfo.intListData.paymentList.Count; i++ )
                {
                    if (_index == Singleton<TowerModel>.Instance.playerInfo.intListData.paymentList[i])
                    {
                        CashText.text = "已提现";
                        Icon.SetSprite(SpriteId.Buttun_02);
                        break;
                    }
                }
            }

            // Assigning rather than adding keeps a single click handler when the row is refreshed
            // again.
            CashBtn.OnClickDelegate = (go, data) =>
            {
                CashBtnEvent();
            };
        }


        void CashBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // Checks run in order: level not reached shows a prompt; then, for row 1, an existing
            // payment entry shows a prompt; otherwise the request is sent. Rows above 1 that meet
            // the level only show a prompt.
            if (Singleton<TowerModel>.Instance.playerInfo.intData.paperMoneyLevel >=
                Singleton<TowerModel>.Instance.walletCashData[index - 1].level)
            {
                if (index == 1)
                {
                    for (int i = 0; i < Singleton<TowerModel>.Instance.playerInfo.intListData.paymentList.Count; i++)
                    {
                        if (index == Singleton<TowerModel>.Instance.playerInfo.intListData.paymentList[i])
                        {
                            Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("已提现");
                            return;
                        }
                    }
                    //提现
                    Singleton<TowerModel>.Instance.curWalletTiXianType = 1;
                    MessageManager.Instance.SendWeChatCash(1);
                }
                else
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("提现人数较多，排队申请中");
                }
            }
            else
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("未达到提现条件");
            }
        }

    }
}
