/*
 * Shows the reached level on the end panel and closes the panel with a sound when asked. While the
 * panel is shown, it clears Model.isShowRedCoinView, shows the native ad and removes the banner;
 * OnHide restores all three.
 */
using com.bribevex.Common;
using com.bribevex.ChannelSDK;

namespace com.bribevex.Context.Game.Tower
{
    using com.bribevex.Context.UI;
    using com.bribevex.SDK.UI;

    public class EndUIView : TowerBaseUIView
    {
        [AutoUIInject("ContinueBtn")]
        public EventTriggerListener ContinueBtn;
        [AutoUIInject("Bg/Level/Num")]
        public LinkImageText Num;



        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            Model.isShowRedCoinView = false;
            Init();
            
            Model.ShowNative();
            IdiomSDKManager.removeBannerAd();
        }

        private void Init()
        {
            // The level comes from Model.GetLevel and is printed as a plain number.
            Num.text = Model.GetLevel().ToString();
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
            Model.CleanNative();
            IdiomSDKManager.loadBannerAd();
        }
    }
}
