/*
 * Cash-out screen with two tabs. Tab 1 shows the red-coin balance and six tiered withdrawal slots
 * drawn by CashElement. Tab 2 appears only when AppInfoConfig.GetIsShowLingHua is true and shows
 * Model.LingHuaMoney with all seven slots. The tab handlers set tabType and Model.curSelectIndex,
 * switch the visible objects and call RefreshCashList. There, CashElement.Refresh writes
 * Model.curChargeID for the selected slot. CashBtnEvent checks that tier's conditions and sends
 * SendWeChatCash with curChargeID. OnHide resets tabType and curTiXianTabType for the next
 * opening.
 */
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using static com.bribevex.Context.UI.OpenUICommand;
using static com.bribevex.Context.UI.UIDefine;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Tower
{
    public class TiXianUIView : TowerBaseUIView
    {
        /// <summary>
        /// 0 at start and after OnHide, so the first Tab1BtnEvent or Tab2BtnEvent call of each
        /// opening is never skipped by its same-tab guard.
        /// </summary>
        private int tabType;
        [AutoUIInject("Bg/CloseBtn")] public EventTriggerListener CloseBtn;

        [AutoUIInject("Bg/CashBtn")] public EventTriggerListener CashBtn;

        [AutoUIInject("Bg/BottomCon/DesBtn")] public EventTriggerListener DesBtn;

        [AutoUIInject("Bg/TopCon/RedCoin/RecordBtn")]
        public EventTriggerListener RecordBtn;

        [AutoUIInject("Bg/TopCon/RedCoin/Num")]
        public LinkImageText RedCoinNum;

        /// <summary>
        /// Seven slots in all: tab 1 hides the last and uses six, and tab 2 shows all seven.
        /// </summary>
        [AutoUIInject("Bg/CenterCon/Cash?", 1, 7)]
        public CashElement[] CashList;

        [AutoUIInject("Bg/TopCon/Text")] public LinkImageText MoneyText;

        [AutoUIInject("Bg/TopCon/Tab1Btn")] public EventTriggerListener Tab1Btn;

        [AutoUIInject("Bg/TopCon/Tab2Btn")] public EventTriggerListener Tab2Btn;

        [AutoUIInject("Bg/TopCon/Tab1Btn")] public Image Tab1BtnIcon;

        [AutoUIInject("Bg/TopCon/Tab2Btn")] public Image Tab2BtnIcon;

        [AutoUIInject("Bg/TopCon/LingHua/RefreshBtn")]
        public EventTriggerListener RefreshBtn;

        [AutoUIInject("Bg/TopCon/RedCoin")] public GameObject RedCoinObj;

        [AutoUIInject("Bg/TopCon/LingHua")] public GameObject LingHuaObj;

        [AutoUIInject("Bg/TopCon/LingHua/Num")]
        public LinkImageText LingHuaNum;

        [AutoUIInject("Bg/TopCon/LingHua/GetMoneyBtn")]
        public EventTriggerListener GetMoneyBtn;

        [AutoUIInject("Bg/BottomCon")] public GameObject BottomCon;

        [AutoUIInject("Bg/TopCon/Tab1Btn/Select")]
        public GameObject Select1;

        [AutoUIInject("Bg/TopCon/Tab2Btn/Select")]
        public GameObject Select2;

        [AutoUIInject("Bg/BottomCon/Con1")] public LinkImageText Con1Text;

        [AutoUIInject("Bg/BottomCon/Con1/Con2")]
        public LinkImageText Con2Text;

        [AutoUIInject("Bg/BottomCon/Con3")] public LinkImageText Con3Text;

        [AutoUIInject("Bg/TopCon/RedCoin/AboutMoney")]
        public LinkImageText AboutMoney;

        [AutoUIInject("Bg/TopCon")] public Transform TopCon;

        [AutoUIInject("Bg/CenterCon")] public Transform CenterCon;

        [AutoUIInject("Bg/BottomCon")] public Transform BottomTra;

        [AutoUIInject("Bg/TopCon/Tab1Btn/Text1")]
        public GameObject Tab1Text1;

        [AutoUIInject("Bg/TopCon/Tab1Btn/Text2")]
        public GameObject Tab1Text2;

        [AutoUIInject("Bg/TopCon/Tab2Btn/Text1")]
        public GameObject Tab2Text1;

        [AutoUIInject("Bg/TopCon/Tab2Btn/Text2")]
        public GameObject Tab2Text2;

        [AutoUIInject("Bg/MoneyNotEnough")] public GameObject MoneyNotEnough;

        [AutoUIInject("Bg/MoneyNotEnough/Bg")] public Transform MoneyNotEnoughBg;

        [AutoUIInject("Bg/MoneyNotEnough/Bg/Con")]
        public LinkImageText MoneyNotEnoughCon;

        [AutoUIInject("Bg/MoneyNotEnough/Bg/MoneyBtn")]
        public EventTriggerListener MoneyBtn;

        [AutoUIInject("Bg/BottomCon/VideoBtn")]
        public EventTriggerListener VideoBtn;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            // Cleared while this screen is open; OnHide sets it back to true.
            this.Model.isShowRedCoinView = false;
            Init();
        }

        private void Init()
        {
            // With the second tab offered, the screen opens on tab 2 when LingHuaMoney is above
            // 0.3. For example, 0.5 opens tab 2 and exactly 0.3 opens tab 1.
            if (ConfigManager.AppInfoConfig.GetIsShowLingHua())
            {
                GameObjectHelper.SetActiveSilent(Tab1Btn.gameObject, true);
                GameObjectHelper.SetActiveSilent(Tab2Btn.gameObject, true);
                if (this.Model.LingHuaMoney > 0.3f)
                {
                    Tab2BtnEvent();
                }
                else
                {
                    Tab1BtnEvent();
                }
            }
            else
            {
                GameObjectHelper.SetActiveSilent(Tab1Btn.gameObject, false);
                GameObjectHelper.SetActiveSilent(Tab2Btn.gameObject, false);
                // Without the tab buttons, the top, center and bottom blocks each move up 68 units
                // from their current position to use the freed space.
                TopCon.localPosition = new Vector3(TopCon.localPosition.x, TopCon.localPosition.y + 68,
                    TopCon.localPosition.z);
                CenterCon.localPosition = new Vector3(CenterCon.localPosition.x, CenterCon.localPosition.y + 68,
                    CenterCon.localPosition.z);
                BottomTra.localPosition =
                    new Vector3(BottomTra.localPosition.x, BottomTra.localPosition.y + 68, BottomTra.localPosition.z);
                Tab1BtnEvent();
            }
        }

        /// <summary>
        /// Bigger and Smaller start each other through OnComplete, so once started the button
        /// scales between 0.9 and 1 every 0.5 seconds until its tweens are killed.
        /// </summary>
        private void Bigger()
        {
            GetMoneyBtn.transform.DOScale(new Vector3(1, 1, 1), 0.5f).OnComplete( () => { Smaller(); });
        }

        private void Smaller()
        {
            GetMoneyBtn.transform.DOScale(new Vector3(0.9f, 0.9f, 1), 0.5f).OnComplete( () => { Bigger(); });
        }

        public void DesBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(
                new OpenUICommand.CommandParam {UIName = UIDefine.Name.TiXianDes});
        }

        public void RecordBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            MessageManager.Instance.SendGetRedCoinRecord();
        }

        /// <summary>
        /// The guard makes a repeat press on the open tab do nothing. tabType is set to 1 before
        /// RefreshCashList runs, so the tab-1 layout is drawn.
        /// </summary>
        public void Tab1BtnEvent()
        {
            if (tabType == 1)
            {
                return;
            }

            tabType = 1;
            int num = 0;
            // Counts paid tiers, meaning paymentList entries other than 1 and below 19. The next
            // tier is that count plus one. For example, paymentList {1, 2, 3} gives num 2, so
            // curSelectIndex is 3 and the selected charge id is 4.
            for (int i = 0; i < this.Model.playerInfo.intListData.paymentList.Count; i++)
            {
                if (this.Model.playerInfo.intListData.paymentList[i] != 1 &&
                    this.Model.playerInfo.intListData.paymentList[i] < 19)
                {
                    num += 1;
                }
            }

            this.Model.curSelectIndex = num + 1;
            GameObjectHelper.SetActiveSilent(Select1, true);
            GameObjectHelper.SetActiveSilent(Select2, false);
            GameObjectHelper.SetActiveSilent(Tab1Text1, false);
            GameObjectHelper.SetActiveSilent(Tab1Text2, true);
            GameObjectHelper.SetActiveSilent(Tab2Text1, true);
            GameObjectHelper.SetActiveSilent(Tab2Text2, false);
            RedCoinNum.text = this.Model.playerInfo.longData.redPackCoin.ToString();
            // redPackCoin divided by 10000 gives the approximate yuan value with two decimals, so
            // 12345 shows as ≈1.23元.
            AboutMoney.text = string.Format("≈{0}元", (this.Model.playerInfo.longData.redPackCoin / 10000f).ToString("f2"));
            GameObjectHelper.SetActiveSilent(RedCoinObj, true);
            GameObjectHelper.SetActiveSilent(LingHuaObj, false);
            GameObjectHelper.SetActiveSilent(BottomCon, true);
            RefreshCashList();
        }

        public void Tab2BtnEvent()
        {
            if (tabType == 2)
            {
                return;
            }

            tabType = 2;
            // Tab 2 always opens with slot 1 selected, and its CashElement.Refresh then sets
            // curChargeID to 19.
            this.Model.curSelectIndex = 1;
            RefreshLingHuaMoney();
            GameObjectHelper.SetActiveSilent(Select1, false);
            GameObjectHelper.SetActiveSilent(Select2, true);
            GameObjectHelper.SetActiveSilent(Tab1Text1, true);
            GameObjectHelper.SetActiveSilent(Tab1Text2, false);
            GameObjectHelper.SetActiveSilent(Tab2Text1, false);
            GameObjectHelper.SetActiveSilent(Tab2Text2, true);
            GameObjectHelper.SetActiveSilent(RedCoinObj, false);
            GameObjectHelper.SetActiveSilent(LingHuaObj, true);
            GameObjectHelper.SetActiveSilent(BottomCon, false);
            RefreshCashList();
            // Starts the GetMoneyBtn pulse loop, in place of one left from an earlier switch.
            GetMoneyBtn.transform.DOKill();
            Smaller();
        }

        /// <summary>
        /// Redraws the tab-1 values without changing tabType or any visible objects. curSelectIndex
        /// is recomputed with the same paymentList count as Tab1BtnEvent.
        /// </summary>
        public void RefreshTab1Con()
        {
            int num = 0;
            for (int i = 0; i < this.Model.playerInfo.intListData.paymentList.Count; i++)
            {
                if (this.Model.playerInfo.intListData.paymentList[i] != 1 &&
                    this.Model.playerInfo.intListData.paymentList[i] < 19)
                {
                    num += 1;
                }
            }

            this.Model.curSelectIndex = num + 1;
            RedCoinNum.text = this.Model.playerInfo.longData.redPackCoin.ToString();
            AboutMoney.text = string.Format("≈{0}元", (this.Model.playerInfo.longData.redPackCoin / 10000f).ToString("f2"));
            RefreshCashList();
        }

        public void RefreshLingHuaMoney()
        {
            LingHuaNum.text = string.Format("{0}元", this.Model.LingHuaMoney.ToString());
        }

        public void RefreshCashList()
        {
            // On tab 1 the last slot is hidden and slots 1 to 6 are refreshed, passing 1-based
            // indices.
            if (tabType == 1)
            {
                for (int i = 0; i < CashList.Length; i++)
                {
                    if (i == CashList.Length - 1)
                    {
                        GameObjectHelper.SetActiveSilent(CashList[i].gameObject, false);
                    }
                    else
                    {
                        CashList[i].Refresh(i + 1, tabType);
                    }
                }

                GameObjectHelper.SetActiveSilent(Con1Text.gameObject, false);
                GameObjectHelper.SetActiveSilent(Con2Text.gameObject, false);
                GameObjectHelper.SetActiveSilent(VideoBtn.gameObject, false);
                // con2List and con3List are read at curSelectIndex - 1. A zero entry means that
                // tier has no login or video condition, so its line stays hidden.
                if (this.Model.con2List[this.Model.curSelectIndex - 1] != 0)
                {
                    GameObjectHelper.SetActiveSilent(Con1Text.gameObject, true);
                    Con1Text.text = string.Format("累计登录<color=#DB4721>{0}/{1}</color>天",
                        this.Model.playerInfo.intData.loginDays, this.Model.con2List[this.Model.curSelectIndex - 1]);
                }

                if (this.Model.con3List[this.Model.curSelectIndex - 1] != 0)
                {
                    GameObjectHelper.SetActiveSilent(Con2Text.gameObject, true);
                    // The video line counts from the previous tier's requirement. With con3List
                    // values 5 and 12 at curSelectIndex-2 and curSelectIndex-1 and videoCount 8,
                    // it reads 3/7.
                    Con2Text.text = string.Format("，观看视频<color=#DB4721>{0}/{1}</color>次",
                        this.Model.playerInfo.intData.videoCount - this.Model.con3List[this.Model.curSelectIndex - 2],
                        this.Model.con3List[this.Model.curSelectIndex - 1] -
                        this.Model.con3List[this.Model.curSelectIndex - 2]);
                    GameObjectHelper.SetActiveSilent(VideoBtn.gameObject, true);
                }
            }
            else
            {
                for (int i = 0; i < CashList.Length; i++)
                {
                    GameObjectHelper.SetActiveSilent(CashList[i].gameObject, true);
                    CashList[i].Refresh(i + 1, tabType);
                }
            }
        }

        public void RefreshBtnEvent()
        {
            // Only sends the request. LingHuaNum is redrawn by RefreshLingHuaMoney, which the
            // mediator subscribes to RefreshTiXianTab2Signal.
            MessageManager.Instance.SendLegalMoney();
        }

        /// <summary>
        /// Type 1 comes from GetMoneyBtn on tab 2, and type 2 from MoneyBtn in the MoneyNotEnough
        /// popup. Each reports its own tag and then opens the task wall with the player ID.
        /// </summary>
        public void GetMoneyBtnEvent(int _type)
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            if (_type == 1)
            {
                AllSDKManager.OpenTaskWallReport("tixianview");
            }
            else
            {
                AllSDKManager.OpenTaskWallReport("tipview");
                GameObjectHelper.SetActiveSilent(MoneyNotEnough, false);
            }

            AllSDKManager.OpenIBX(this.Model.GetPlayerID());
        }

        public void CashBtnEvent()
        {
            // curChargeID stays 0 until some slot's Refresh finds itself selected and writes a
            // charge id.
            if (this.Model.curChargeID == 0)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("请选择提现档位");
                return;
            }

            if (tabType == 1)
            {
                var isAllow = false;
                // A tier past the first needs the previous charge id in paymentList. For example,
                // curChargeID 4 passes only if 3 is in the list; a curChargeID of 2 or less skips
                // this check.
                for (var i = 0; i < this.Model.playerInfo.intListData.paymentList.Count; i++)
                {
                    if (this.Model.curChargeID - 1 == this.Model.playerInfo.intListData.paymentList[i])
                    {
                        isAllow = true;
                        break;
                    }
                }

                if (!isAllow && this.Model.curChargeID > 2)
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("请先提现上一档位");
                    return;
                }

                // The tier amount must be strictly below the balance in yuan. With redPackCoin
                // 3000, which is 0.3, a 0.3 tier is refused with the low-balance prompt.
                if (this.Model.tiXianMoney1[this.Model.curSelectIndex - 1] >=
                    this.Model.playerInfo.longData.redPackCoin / 10000f)
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("余额不足");
                    return;
                }

                // Login days and then total video count are checked against the tier's con2List
                // and con3List entries, each of which must not exceed what the player has.
                if (this.Model.con2List[this.Model.curSelectIndex - 1] >
                    this.Model.playerInfo.intData.loginDays)
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("登录天数不足");
                    return;
                }

                if (this.Model.con3List[this.Model.curSelectIndex - 1] >
                    this.Model.playerInfo.intData.videoCount)
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("观看的视频次数不足");
                    return;
                }

                // curSelectIndex above 8 means slot 3 or later. Such a tier passes every check
                // above and still gets the queue prompt instead of a request.
                if (this.Model.curSelectIndex > 8)
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("提现人数较多，排队申请中");
                    return;
                }
            }
            else
            {
                // On tab 2 a short balance opens the MoneyNotEnough popup, scaling from 0 to 1.3,
                // with the missing amount. A tier of 1 against LingHuaMoney 0.25 shows 0.75.
                if (this.Model.tiXianMoney2[this.Model.curSelectIndex - 1] >
                    this.Model.LingHuaMoney)
                {
                    GameObjectHelper.SetActiveSilent(MoneyNotEnough, true);
                    MoneyNotEnoughBg.localScale = Vector3.zero;
                    MoneyNotEnoughBg.DOScale(1.3f, 0.3f);
                    MoneyNotEnoughCon.text = string.Format("本次零花钱提现还差<color=#E6501A>{0}元</color>，快去赚零花钱吧！",
                        this.Model.tiXianMoney2[this.Model.curSelectIndex - 1] - this.Model.LingHuaMoney);
                    return;
                }
            }

            // The tab is stored before the request is sent; OnHide sets it back to 0.
            this.Model.curTiXianTabType = tabType;
            MessageManager.Instance.SendWeChatCash(this.Model.curChargeID);
        }

        public void VideoBtnEvent()
        {
            // The first callback redraws only the video line, using the same arithmetic as
            // RefreshCashList, counted from the previous tier's requirement.
            Singleton<TowerModel>.Instance.ShowVideNormal( ()=>
                {
                    Con2Text.text = string.Format("，观看视频<color=#DB4721>{0}/{1}</color>次",
                        this.Model.playerInfo.intData.videoCount -
                        this.Model.con3List[this.Model.curSelectIndex - 2],
                        this.Model.con3List[this.Model.curSelectIndex - 1] -
                        this.Model.con3List[this.Model.curSelectIndex - 2]);
                }, 
                (()=>{}),
                "tixianlookvideo", VideoType.NORMAL);

        }

        public void CloseEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }
        
        protected override void OnHide()
        {
            base.OnHide();
            // The pulse stops with the screen; showing tab 2 again starts it.
            GetMoneyBtn.transform.DOKill();
            // Both tab markers return to 0, so the next opening's first tab call runs in full.
            this.Model.curTiXianTabType = 0;
            tabType = 0;
            this.Model.isShowRedCoinView = true;
        }
    }
}
