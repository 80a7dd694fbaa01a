/*
 * Settings popup with on/off switches for background music and sound effects, both stored in
 * ManagerMediator.GameRecord.System. Each switch shows its state by activating either its Right or
 * its Left object. Init draws both switches on show. The click handlers flip the stored flag, save
 * it with SaveSystem and redraw. Showing the popup calls Model.ShowNative(-300) and removes the
 * banner ad. Hiding it calls Model.CleanNative and loads the banner again, so these ad calls come
 * in pairs over one show and hide.
 */
using com.bribevex.Common;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using com.bribevex.ChannelSDK;
using com.bribevex.SDK;

namespace com.bribevex.Context.Game.Tower
{ public class SettingUIView : TowerBaseUIView
    {
        [AutoUIInject("Bg/CloseBtn")]
        public EventTriggerListener CloseBtn;

        [AutoUIInject("Bg/Content/Music/Icon")]
        public Image MusicIcon;
        [AutoUIInject("Bg/Content/MusicEffect/Icon")]
        public Image EffectIcon;

        [AutoUIInject("Bg/Content/Music/Btn/Right")]
        public GameObject MusicRight;
        [AutoUIInject("Bg/Content/Music/Btn/Left")]
        public GameObject MusicLeft;
        [AutoUIInject("Bg/Content/MusicEffect/Btn/Right")]
        public GameObject EffectRight;
        [AutoUIInject("Bg/Content/MusicEffect/Btn/Left")]
        public GameObject EffectLeft;

        [AutoUIInject("Bg/Content/Music/Btn")]
        public Image MusicBg;
        [AutoUIInject("Bg/Content/MusicEffect/Btn")]
        public Image EffectBg;

        [AutoUIInject("Bg/Content/Music/Btn")]
        public EventTriggerListener MusicBtn;
        [AutoUIInject("Bg/Content/MusicEffect/Btn")]
        public EventTriggerListener EffectBtn;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();

            Init();

           Model.ShowNative(-300);
            IdiomSDKManager.removeBannerAd();
        }

        private void Init()
        {
            SetMusicState();
            SetEffectState();
        }

        /// <summary>
        /// Right is active exactly when music is on and Left exactly when it is off, so only one of
        /// the two is visible at a time.
        /// </summary>
        public void SetMusicState()
        {
            GameObjectHelper.SetActiveSilent(MusicRight, ManagerMediator.GameRecord.System.IsMusicOn);
            GameObjectHelper.SetActiveSilent(MusicLeft, !ManagerMediator.GameRecord.System.IsMusicOn);
        }

        public void SetEffectState()
        {
            GameObjectHelper.SetActiveSilent(EffectRight, ManagerMediator.GameRecord.System.IsSoundEffectOn);
            GameObjectHelper.SetActiveSilent(EffectLeft, !ManagerMediator.GameRecord.System.IsSoundEffectOn);
        }

        /// <summary>
        /// The new music value is saved before any audio changes. Turning music on plays the Bgm
        /// clip, and turning it off stops it, so playback matches the saved flag.
        /// </summary>
        public void MusicEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            ManagerMediator.GameRecord.System.IsMusicOn = !ManagerMediator.GameRecord.System.IsMusicOn;
            ManagerMediator.GameRecord.SaveSystem();
            if (ManagerMediator.GameRecord.System.IsMusicOn)
            {
                ManagerMediator.AudioManager.PlayAudio(AudioId.Bgm);
            }
            else
            {
                ManagerMediator.AudioManager.StopAudio(AudioId.Bgm);
            }
            SetMusicState();
        }

        /// <summary>
        /// Only flips and saves the sound-effect flag and redraws the switch; unlike MusicEvent it
        /// starts or stops no audio.
        /// </summary>
        public void EffectEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            ManagerMediator.GameRecord.System.IsSoundEffectOn = !ManagerMediator.GameRecord.System.IsSoundEffectOn;
            ManagerMediator.GameRecord.SaveSystem();
            SetEffectState();
        }
        public void CloseEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }


        /// <summary>
        /// Reverses the ad changes made in InitAfterShow: it clears the native ad placed at -300
        /// and loads the banner that was removed.
        /// </summary>
        protected override void OnHide()
        {
            base.OnHide();
            Model.CleanNative();
            IdiomSDKManager.loadBannerAd();
        }
    }
}
