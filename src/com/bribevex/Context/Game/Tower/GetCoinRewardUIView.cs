/*
 * Shows a coin reward amount with a cash-style equivalent, optionally follows it with an
 * interstitial ad, and closes on its single button. Showing the panel clears
 * Model.isShowRedCoinView, shows a native ad and removes the banner. OnHide reverses these, resets
 * Model.curTime to 0 and dispatches HideHandTipSignal.
 */
using com.bribevex.Common;
using com.bribevex.ChannelSDK;

namespace com.bribevex.Context.Game.Tower
{
    using UnityEngine;
    using com.bribevex.Context.UI;
    using com.bribevex.SDK.UI;

    public class GetCoinRewardUIView : TowerBaseUIView
    {
        [AutoUIInject("Bg/RecBtn")]
        public EventTriggerListener CloseBtn;
        [AutoUIInject("Bg/Text1")]
        public LinkImageText Text1;
        [AutoUIInject("Bg/Text2")]
        public LinkImageText Text2;
        [AutoUIInject("Bg/Light")]
        public Transform Light;

        private int coinNum;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            Model.isShowRedCoinView = false;
            Init();
            
            Model.ShowNative(240);
            IdiomSDKManager.removeBannerAd();
        }

        private void Init()
        {
            // Slot 0 holds the coin count, default -1. Slot 1 requests the interstitial ad,
            // default false.
            coinNum = ShowParams.GetParam(0, -1);
            var insertInter = ShowParams.GetParam(1, false);
            Text1.text = string.Format("获取<color=#FB4445>{0}</color>", coinNum);
            // Divides by 10000 as a float and keeps two decimals: for example, 12345 coins gives
            // 1.2345, printed as 1.23.
            Text2.text = string.Format("点击领取后得<color=#FB4445>{0}</color>元", (coinNum / 10000.0f).ToString("f2"));

            #region 插屏逻辑
            if (insertInter)
            {
                // A ready ad is shown 0.3 s later and reported once it shows. Otherwise an ad is
                // only loaded, so this showing displays none.
                if (ChannelSDK.IdiomSDKManager.readyInterstitialPicAd())
                {
                    ManagerMediator.TaskQueueManager.DelayAction(() =>
                    {
                        ChannelSDK.IdiomSDKManager.showInterstitialPicAd(showsuccess: () =>
                        {
                            ChannelSDK.AllSDKManager.FullScreenPicReport("show", "RedPackCoinEachThird");
                        });
                    }, 0.3f);
                }
                else
                {
                    ChannelSDK.IdiomSDKManager.loadInterstitialPicAd();
                }
            }
            #endregion

        }

        public void CloseEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }

        protected override void OnHide()
        {
            base.OnHide();
            Model.curTime = 0f;
            Model.isShowRedCoinView = true;
            Model.CleanNative();
            IdiomSDKManager.loadBannerAd();
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.HideHandTipSignal.Dispatch();
        }
    }
}
