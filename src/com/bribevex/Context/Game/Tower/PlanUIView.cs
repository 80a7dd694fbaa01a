/*
 * Plan panel. On show it scales its Bg content up from zero over 0.3 seconds and rebuilds the plan
 * list. It also plays a floating coin effect on request and closes itself by sending its UIName to
 * the UI signal manager.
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
    public class PlanUIView : TowerBaseUIView
    {
        [AutoUIInject("Bg/CloseBtn")]
        public EventTriggerListener CloseBtn;
        [AutoUIInject("Bg")]
        public Transform Content;
        [AutoUIInject("Bg/ScrollRect")]
        public PlanScrollView PlanScrollRect;
        [AutoUIInject("Bg/CoinEffect")]
        public Transform CoinEffect;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            // Starting from zero scale lets the DOScale tween below grow the panel into view
            // instead of showing it at full size at once.
            Content.localScale = Vector3.zero;
            Content.DOScale(1f, 0.3f);
            Init();
        }

        void Init()
        {
            RefreshPlan();
        }

        public void RefreshPlan()
        {
            PlanScrollRect.Refresh();
        }
        /// <summary>
        /// Shows "+amount" (200 gives "+200") and drifts the effect up to local Y 50 over 1 second
        /// while the text and icon fade over 2 seconds. When the icon fade ends, the effect is
        /// hidden and its position and alpha are restored with zero-length fades, so the next call
        /// starts from the same state.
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
    }
}
