/*
 * Welcome page with an enter button that requests the home page and a close button that closes the
 * page and dispatches SetRightUpCount_State with 1. Each time the page opens, the close button is
 * hidden and then shown again after a configured delay.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace RedLottery
{
    public class WelcomeView : LotteryBaseView
    {
        [SerializeField, FormerlySerializedAs("enterButton")]
        private Button _enterButton;

        [SerializeField, FormerlySerializedAs("closeButton")]
        private Button _closeButton;

        public void Init()
        {
            _closeButton.onClick.AddListener(() =>
            {
                base.Close();
                //欢迎页关闭通知右上角打开.
                contextDispatcher.Dispatch("SetRightUpCount_State", 1);
            });
            _enterButton.onClick.AddListener(() =>
            {
                contextDispatcher.Dispatch(LotteryEventType.HomeOpenReq);
            });
        }

        protected override void OnOpen()
        {
            // Invoke finds ShowGiveUpButton by name and calls it after
            // LotteryProperties.GiveUpButtonShowDelayTime seconds.
            _closeButton.gameObject.SetActive(false);
            //延迟补偿关闭按钮.
            Invoke("ShowGiveUpButton", LotteryProperties.GiveUpButtonShowDelayTime);
        }

        private void ShowGiveUpButton()
        {
            //展示关闭按钮.
            _closeButton.gameObject.SetActive(true);
        }
    }
}
