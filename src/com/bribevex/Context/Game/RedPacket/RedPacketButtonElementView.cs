/*
 * Drives the red-packet button on a game screen. Init hides the whole element when the app info
 * config reports the next version. It also hides both buttons and the burst animation, builds a
 * looping shake for the ad icon and wires the two clicks. Refresh then reads RedPacketModel to
 * show either the cash button or the ad button, playing or pausing the shake to match, and can
 * flash the burst animation for 1.3 seconds. Init must run before Refresh reaches the button
 * branch, because getADAnim is only created in Init.
 */
using com.bribevex.SDK;
using com.bribevex.Common;
using DG.Tweening;
using UnityEngine;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;
using static com.bribevex.Context.UI.OpenUICommand;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.RedPacket
{
    public class RedPacketButtonElementView : UIElementView
    {

        #region 动画
        private Sequence getADAnim;

        private Sequence haveOneAnim;

        /// <summary>
        /// Peak tilt in degrees; the shake swings to -animEuler and +animEuler/2, that is -30 and
        /// +15.
        /// </summary>
        private const float animEuler = 30;

        /// <summary>
        /// Seconds per swing; five swings take 1.25 s, and with the 2 s rest one loop lasts 3.25 s.
        /// </summary>
        private const float animTime = 0.25f;
        #endregion

        #region 按钮
        [AutoUIInject("GetCash")]
        public EventTriggerListener GetCash;
        /// <summary>
        /// GetAD and GetADIcon bind the same Icon node, so GetAD.transform.parent is the GetAD
        /// container that Init and Refresh toggle.
        /// </summary>
        [AutoUIInject("GetAD/Icon")]
        public EventTriggerListener GetAD;
        [AutoUIInject("GetAD/Icon")]
        public Image GetADIcon;

        [AutoUIInject("GetCash/Text")]
        public Text GetCashText;
                
        [AutoUIInject("RedPacketAnimation")]
        public GameObject RedPacketAnimation;
        #endregion

        public RedPacketButtonElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {
        }
        public void Refresh(RedPacketButtonParameter parameter)
        {
            // Nothing is shown or changed until the model reports a successful init.
            if (!Singleton<RedPacketModel>.Instance.IsInitSuccess) return;

            if (parameter.IsCanPlayRedPacketAnimation && Singleton<RedPacketModel>.Instance.IsHaveRedCash)
            {
                GameObjectHelper.SetActiveSilent(RedPacketAnimation, true);

                // Hides the burst again 1.3 s later; each call that passes the check schedules its
                // own hide.
                ManagerMediator.TaskQueueManager.DelayAction(() =>
                {
                    GameObjectHelper.SetActiveSilent(RedPacketAnimation, false);
                }, 1.3f);
            }

            // With IsRefreshButton false, a caller can trigger the burst alone and leave the
            // buttons as they are.
            if (!parameter.IsRefreshButton) return;


            // With cash available the ad button shows and shakes; otherwise the cash button shows
            // and the shake pauses in whatever pose it had reached.
            if (Singleton<RedPacketModel>.Instance.IsHaveRedCash)
            {
                GameObjectHelper.SetActiveSilent(GetCash.gameObject, false);
                GameObjectHelper.SetActiveSilent(GetAD.transform.parent.gameObject, true);
                GetCashText.text = ManagerMediator.TextDict.GetString(TextDictType.Yuan, Singleton<RedPacketModel>.Instance.PlayerMoney);
                getADAnim.Play();
            }
            else
            {
                GameObjectHelper.SetActiveSilent(GetCash.gameObject, true);
                GameObjectHelper.SetActiveSilent(GetAD.transform.parent.gameObject, false);
                GetCashText.text = ManagerMediator.TextDict.GetString(TextDictType.Yuan, Singleton<RedPacketModel>.Instance.PlayerMoney);
                getADAnim.Pause();
            }
        }

        public void Init()
        {
            GameObjectHelper.SetActiveSilent(Transform.gameObject, !ConfigManager.AppInfoConfig.IsNextVersion());

            GameObjectHelper.SetActiveSilent(GetCash.gameObject, false);
            GameObjectHelper.SetActiveSilent(GetAD.transform.parent.gameObject, false);
            GameObjectHelper.SetActiveSilent(RedPacketAnimation, false);

            getADAnim = DOTween.Sequence();
            //0-30-15-30-15-11-休息     
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, -animEuler), animTime));
            // DORotate sets absolute Z angles, so each step turns to a fixed pose rather than
            // adding to the previous one.
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, animEuler / 2), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, -animEuler), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, animEuler / 2), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, -11), animTime));
            getADAnim.AppendInterval(2);
            // -1 loops forever; the Pause keeps it idle until Refresh plays it.
            getADAnim.SetLoops(-1);
            getADAnim.Pause();

            GetCash.OnClickDelegate = (go, data) =>
            {
                ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                // Opens the MoneyMain UI through the shared open-UI signal.
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam() { UIName = UIDefine.Name.MoneyMain });
            };

            GetAD.OnClickDelegate = (go, data) =>
            {
                ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                Singleton<RedPacketModel>.Instance.GetADHandler(true);
            };
        }
    }
}
