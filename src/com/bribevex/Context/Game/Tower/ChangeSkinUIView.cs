/*
 * View for the skin-change panel, with three buttons found by path under "Bg". After the panel is
 * shown it selects the first tab. Closing plays the close sound and then asks the UI signal
 * manager to close the panel named by UIName.
 */
using com.bribevex.SDK.Audio;
using com.bribevex.Common;
using com.bribevex.Context.Game;
using com.bribevex.Context.UI;
using com.bribevex.ChannelSDK;
using com.bribevex.Context.Game.Tower;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Tower
{
    public class ChangeSkinUIView : TowerBaseUIView
    {
        /// <summary>
        /// Each attribute's path names the child object under Bg that supplies this button.
        /// </summary>
        [AutoUIInject("Bg/CloseBtn")]
        public EventTriggerListener CloseBtn;
        [AutoUIInject("Bg/Tab1Btn")]
        public EventTriggerListener Tab1Btn;
        [AutoUIInject("Bg/Tab2Btn")]
        public EventTriggerListener Tab2Btn;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            // Base setup runs first, then the first tab is selected as the default.
            Tab1BtnEvent();
        }

        public void Tab1BtnEvent()
        {

        }

        public void Tab2BtnEvent()
        {

        }

        public void CloseEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }
    }
}
