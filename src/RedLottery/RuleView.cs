/*
 * Rule page whose title and body come from the message source at Init; setting title or body
 * stores the string and updates its Text at once. The close button dispatches the home-page open
 * request rather than closing the page directly.
 */
using strange.extensions.injector.impl;
using UnityEngine;
using UnityEngine.UI;

namespace RedLottery
{
    public class RuleView : LotteryBaseView
    {
        [SerializeField]
        private Button _closeButton;

        [SerializeField]
        private Text _titleText;

        [SerializeField]
        private Text _bodyText;

        private string _title;
        private string _body;

        public string title
        {
            get { return _title; }
            set
            {
                _title = value;
                _titleText.text = _title;
            }
        }

        public string body
        {
            get { return _body; }
            set
            {
                _body = value;
                _bodyText.text = _body;
            }
        }

        public void Init()
        {
            _closeButton.onClick.AddListener(() =>
            {
                contextDispatcher.Dispatch(LotteryEventType.HomeOpenReq);
            });

            //ui赋值.
            MessageSourceAccessor messageSource = StrangeIocUtils.GetInstance<MessageSourceAccessor>();
            // Looks up both strings by key from the MessageSourceAccessor resolved through
            // StrangeIocUtils.
            title = messageSource.GetMessage("RedLottery.RuleTitle");
            body = messageSource.GetMessage("RedLottery.RuleBody");
        }
    }
}
