/*
 * Wallet panel. On show it clears the model's red-coin-view flag, removes the banner ad, scales
 * the Bg content in and fills every label; on hide it sets the flag back, stops the free-claim
 * countdown and loads the banner ad again. RefreshWalletInfo reads the next level's table row and
 * the player's money, free count and video count, then updates texts, the progress bar, red dots
 * and the withdrawal list. The free and video buttons check daily limits of 3 and 10, plus a 120
 * cooldown for free claims, before sending requests.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;
using com.bribevex.ChannelSDK;

namespace com.bribevex.Context.Game.Tower
{
    public class WalletUIView : TowerBaseUIView
    {
        [AutoUIInject("Bg/CloseBtn")]
        public EventTriggerListener CloseBtn;
        [AutoUIInject("Bg")]
        public Transform Content;
        [AutoUIInject("Bg/BottomContent/ScrollRect")]
        public WalletScrollView WalletScrollRect;
        [AutoUIInject("Bottom/FreeBtn/Bg/Num")]
        public LinkImageText FreeNumText;
        [AutoUIInject("Bottom/VideoBtn/Bg/Num")]
        public LinkImageText VideoNumText;
        [AutoUIInject("Bottom/FreeBtn/RedDot")]
        public GameObject FreeRedDot;
        [AutoUIInject("Bottom/VideoBtn/RedDot")]
        public GameObject VideoRedDot;
        [AutoUIInject("Bg/TopContent/Progress/Icon/Level")]
        public LinkImageText WalletLevel;
        [AutoUIInject("Bg/TopContent/Progress/Slider")]
        public Slider ProgressBar;
        [AutoUIInject("Bg/TopContent/Progress/Money")]
        public LinkImageText MoneyText;
        [AutoUIInject("Bg/TopContent/Progress/Des/TargetNum")]
        public LinkImageText TargetNum;
        [AutoUIInject("Bg/TopContent/Progress/Des/TargetNum/Icon/TargetNum")]
        public LinkImageText RemainNum;

        [AutoUIInject("Bg/TopContent/PlanBtn")]
        public EventTriggerListener PlanBtn;
        [AutoUIInject("Bg/TopContent/WorkBtn")]
        public EventTriggerListener WorkBtn;
        [AutoUIInject("Bottom/FreeBtn")]
        public EventTriggerListener FreeBtn;
        [AutoUIInject("Bottom/VideoBtn")]
        public EventTriggerListener VideoBtn;

        [AutoUIInject("Bottom/FreeBtn/Text")]
        public LinkImageText FreeBtnText;


        [AutoUIInject("Bg/TopContent/PlanBtn/RedDot")]
        public GameObject PlanRedDot;
        [AutoUIInject("Bg/TopContent/WorkBtn/RedDot")]
        public GameObject WorkRedDot;

        /// <summary>
        /// Table row for the level after the current one, so its targetNum is the amount needed to
        /// reach that level.
        /// </summary>
        TableTemplatePiggyBankLevel data;
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            // Paired with OnHide, which sets the flag back to true.
            Model.isShowRedCoinView = false;
            IdiomSDKManager.removeBannerAd();
            Content.localScale = Vector3.zero;
            Content.DOScale(1f, 0.3f);
            Init();
        }

        void Init()
        {
            RefreshWalletInfo();
        }

        public void RefreshWalletInfo()
        {
            // paperMoneyLevel + 1 selects the next level's row; level 2 reads row 3.
            data = ManagerMediator.DataManager.GetTableData<TableTemplatePiggyBankLevel>(Model.playerInfo.intData.paperMoneyLevel + 1);
            // The elapsed time is divided by 1000 before it is compared with the 120 cooldown; a
            // difference of 45000 gives 45, which starts a countdown of 75.
            long diff = (ManagerMediator.SystemTimeManager.ServerTime - Model.playerInfo.timeData.paperMoneyFreeTime) / 1000;
            // A countdown runs only while the cooldown is active and free claims remain. The old
            // timer under the same key is removed first, so repeated refreshes do not stack
            // callbacks.
            if (diff < 120 && Model.playerInfo.intData.paperMoneyFreeCount < 3)
            {
                Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc("walletfreecd");

                Singleton<CountDownTimeManager>.Instance.AddEveryDelegateToTimeCalc("walletfreecd", 120- diff, delegate (int ptime)
                {
                    // At zero the button text returns to the claim label; above zero it shows the
                    // remaining time formatted as hours, minutes and seconds.
                    if (ptime <= 0)
                    {
                        FreeBtnText.text = "取钱一次";
                    }
                    else
                    {
                        FreeBtnText.text = SystemTimeManager.GetTimeHourMinuteSecondFormat(ptime);
                    }
                });

            }

            WalletLevel.text = string.Format("{0}级" ,
                Model.playerInfo.intData.paperMoneyLevel);
            MoneyText.text = string.Format("财富：{0}/{1}", Model.playerInfo.longData.paperMoney,
                data.targetNum);
         
            // Tweens from the bar's current value to money divided by target over 0.5 seconds; 30
            // of 120 gives 0.25.
            float startratio = this.ProgressBar.value;
            float toratio = (float)Model.playerInfo.longData.paperMoney / (float)data.targetNum;
            DOTween.To(() => startratio, value => this.ProgressBar.value = value, toratio,0.5f ).OnComplete(delegate () {
            });

            TargetNum.text = ManagerMediator.DataManager.GetTableData<TableTemplatePiggyBankLevel>(Model.playerInfo.intData.paperMoneyLevel + 1).targetNum.ToString();
            // Remaining amount is target minus current money, so 120 - 30 shows 90.
            RemainNum.text = string.Format("即可升级，还差{0}" , data.targetNum - Model.playerInfo.longData.paperMoney);

            // Daily limits are fixed here as 3 free uses and 10 video uses; a free count of 1
            // shows 2 left.
            FreeNumText.text = string.Format("今日剩余{0}次", 3 - Model.playerInfo.intData.paperMoneyFreeCount);
            VideoNumText.text = string.Format("今日剩余{0}次", 10 - Model.playerInfo.intData.paperMoneyVideoCount);

            RefreshRedDot();

            WalletScrollRect.Refresh(this);
        }

        public void RefreshRedDot()
        {
            // Each dot uses the same limit as its button handler, so a dot shows exactly when that
            // count is still below its limit.
            FreeRedDot.SetActive(Model.playerInfo.intData.paperMoneyFreeCount < 3);
            VideoRedDot.SetActive(Model.playerInfo.intData.paperMoneyVideoCount < 10);
            PlanRedDot.SetActive(Model.GetPlanRedDotState());
            WorkRedDot.SetActive(Model.GetWorkRedDotState());
        }

        public void PlanBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.Plan });
        }

        public void WorkBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.Work });
        }

        public void FreeBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // The daily limit is checked first, then the same 120 cooldown used in
            // RefreshWalletInfo; the request is sent only when both pass.
            if (Model.playerInfo.intData.paperMoneyFreeCount >= 3)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("次数已用完");
                return;
            }
            if (((ManagerMediator.SystemTimeManager.ServerTime - Model.playerInfo.timeData.paperMoneyFreeTime) / 1000) < 120)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("CD冷却中");
                return;
            }
            MessageManager.Instance.SendWalletFreeReward();
        }

        public void VideoBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            if (Model.playerInfo.intData.paperMoneyVideoCount >= 10)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("次数已用完");
                return;
            }
            // The video message is sent only from the first callback passed to ShowVideo; the
            // second callback does nothing.
            IdiomSDKManager.ShowVideo(()=> { MessageManager.Instance.SendVideo(VideoType.PAPER_MONEY_VIDEO, 0, null); }
                , ()=> { }, "rewardSuccess", "walletvideoreward");
        }

        public void CloseEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }

        protected override void OnHide()
        {
            base.OnHide();
            Model.isShowRedCoinView = true;
            // Removes the countdown started in RefreshWalletInfo so its callback stops writing to
            // this panel's button text after hiding.
            Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc("walletfreecd");
            IdiomSDKManager.loadBannerAd();
        }

    }
}
