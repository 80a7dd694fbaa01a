/*
 * Work panel. On show it scales its Bg content in from zero over 0.3 seconds and rebuilds the
 * five-row work list; RefreshWork is also the target of the tower refresh-work signal. It plays a
 * floating "+amount" coin effect on request and closes itself through the UI signal manager.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Tower
{
    public class WorkUIView : TowerBaseUIView
    {
        [AutoUIInject("Bg/CloseBtn")]
        public EventTriggerListener CloseBtn;
        [AutoUIInject("Bg")]
        public Transform Content;
        [AutoUIInject("Bg/ScrollRect")]
        public WorkScrollView WorkScrollRect;
        [AutoUIInject("Bg/CoinEffect")]
        public Transform CoinEffect;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            Content.localScale = Vector3.zero;
            Content.DOScale(1f, 0.3f);
            Init();
        }

        void Init()
        {
            RefreshWork();
        }

        public void RefreshWork()
        {
            // Rebuilding the list re-runs WorkElement.Refresh for the rows, which re-reads each
            // job's state and restarts its countdown.
            WorkScrollRect.Refresh();
        }

        /// <summary>
        /// The effect moves up 50 over 1 second and fades over 2 seconds. When the icon fade
        /// completes, the effect is hidden and its position and alpha are restored, so the next
        /// call starts from the same state.
        /// </summary>
        public void RewardEffect(int _money)
        {
            CoinEffect.gameObject.SetActive(true);
            CoinEffect.GetChild(0).GetComponent<LinkImageText>().text = string.Format("+{0}", _money);
            CoinEffect.DOLocalMoveY(50f, 1f);
            CoinEffect.GetChild(0).GetComponent<LinkImageText>().DOFade(0f, 2f);
            CoinEffect.GetChild(0).GetChild(0).GetComponent<Image>().DOFade(0f, 2f).OnComplete(() =>
            {
                CoinEffect.gameObject.SetActive(false);
                CoinEffect.localPosition = Vector3.zero;
                CoinEffect.GetChild(0).GetComponent<LinkImageText>().DOFade(1f, 0f);
                CoinEffect.GetChild(0).GetChild(0).GetComponent<Image>().DOFade(1f, 0f);
            });
        }

        public void CloseEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }

        protected override void OnHide()
        {
            base.OnHide();
            Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc("workcountdown");
        }
    }
}
