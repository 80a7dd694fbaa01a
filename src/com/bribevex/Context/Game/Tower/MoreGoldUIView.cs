/*
 * Trades a rewarded video for gold, up to a daily count kept in the activity data. On show it
 * wires the close and ad buttons, shows a native ad and removes the banner. On hide it reloads the
 * banner and clears the native ad.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using UnityEngine.EventSystems;
using com.bribevex.SDK.UI;
using com.bribevex.ChannelSDK;
using com.bribevex.Activity;

namespace com.bribevex.Context.Game.Tower
{
    public class MoreGoldUIView : TowerBaseUIView
    {
        [AutoUIInject("ContentPanel/GreenBtn")]
        public EventTriggerListener MoreGoldAdBtn;
        [AutoUIInject("ContentPanel/Close")]
        public EventTriggerListener MoreGoldCloseBtn;

        /// <summary>
        /// Both fields are read when the view object is created, so a moreGoldData object replaced
        /// later is not seen here.
        /// </summary>
        GameConstantsConfig config = ManagerMediator.DataManager.ConfigManager.GameConstantsConfig;
        MoreGoldData baseData = Singleton<ActivityModel>.Instance.localActivityData.moreGoldData;
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            MoreGoldCloseBtn.OnClickDelegate = (go, eventData) =>
            {
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
                this.Model.CleanNative();
            };
            MoreGoldAdBtn.OnClickDelegate = (go, eventData) =>
            {
                GetMoreGoldByAds();
            };
            this.Model.ShowNative(-300);
            IdiomSDKManager.removeBannerAd();
        }

        private void GetMoreGoldByAds()
        {
            // At or above MORE_COIN_TIME_LIMIT, it shows the limit prompt and closes without
            // playing a video.
            if (baseData.dailyCount >= config.MORE_COIN_TIME_LIMIT)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.ReachMaxReceiveCount));
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
                return;
            }
            // Unity's integer Random.Range excludes the max, so dropCoins runs from DROP_COIN_MIN
            // to DROP_COIN_MAX minus 1.
            int dropCoins = UnityEngine.Random.Range(config.DROP_COIN_MIN, config.DROP_COIN_MAX);
            // Four times dropCoins times GET_COIN; for example, 5 and 10 give 200.
            double goldNum = 2 * dropCoins * config.GET_COIN * 2;
            //播放视频
            Singleton<TowerModel>.Instance.ShowVideNormal(() =>
            {
                // The count rises and is saved only after a successful video.
                baseData.dailyCount++;
                Singleton<ActivityModel>.Instance.SaveData();
                SignalManager.ViewSignalManager.ChangeCoinSignal.Dispatch(goldNum);
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                {
                    UIName = UIDefine.Name.ClaimItem,
                    ShowParams = new object[] { ItemType.GOLD, goldNum, ClaimState.HasClaimed },
                });
            }, () =>
            {
                //失败
            }, "moreGold", VideoType.NORMAL);
        }

        protected override void OnHide()
        {
            base.OnHide();
            IdiomSDKManager.loadBannerAd();
            this.Model.CleanNative();
        }
    }
}
