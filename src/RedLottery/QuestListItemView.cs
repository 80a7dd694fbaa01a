/*
 * Renders one lottery quest row: reward, winner count, round, time range, state text, progress
 * text, state image and a join button. Assigning data only marks the row dirty, and the next
 * Update redraws it once, so several assignments in one frame cost a single redraw. The join
 * button dispatches a join request event through the context dispatcher.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace RedLottery
{
    public class QuestListItemView : MonoBehaviour, IItemRenderer
    {
        [SerializeField, FormerlySerializedAs("questStateSprites")]
        private Sprite[] _questStateSprites;

        [SerializeField, FormerlySerializedAs("buttonStateSprites")]
        private Sprite[] _buttonStateSprites;

        [SerializeField, FormerlySerializedAs("textStateColors")]
        private Color[] _textStateColors;

        //组件.
        [SerializeField, FormerlySerializedAs("joinButton")]
        private Button _joinButton;

        //组件.
        [SerializeField, FormerlySerializedAs("roundText")]
        private Text _roundText;

        //组件.
        [SerializeField, FormerlySerializedAs("timeText")]
        private Text _timeText;

        //组件.
        [SerializeField, FormerlySerializedAs("progressText")]
        private Text _progressText;

        //组件.
        [SerializeField, FormerlySerializedAs("questStateImage")]
        private Image _questStateImage;

        //组件.
        [SerializeField, FormerlySerializedAs("rewardCashText")]
        private Text _rewardCashText;

        //组件.
        [SerializeField, FormerlySerializedAs("userNumberText")]
        private Text _userNumberText;

        private UserQuest _data;

        /// <summary>
        /// Starts true so that the first Update draws the row. With no data yet, UpdateVisuals
        /// returns early, the flag is cleared, and a later data set raises it again.
        /// </summary>
        private bool m_DelayedUpdateVisuals = true;

        public object data
        {
            get { return _data; }
            set
            {
                // Any value that is not a UserQuest throws InvalidCastException here; null is
                // accepted and leaves the row unchanged on redraw.
                _data = (UserQuest)value;
                m_DelayedUpdateVisuals = true;
            }
        }

        private void Awake()
        {
            _joinButton.onClick.AddListener(OnJoinButtonClick);
        }

        private void OnJoinButtonClick()
        {
            // The event carries no payload, so this does not send which quest is being joined.
            StrangeIocUtils.GetContextDispatcher().Dispatch(LotteryEventType.UserQuestJoinReq);
        }

        private void Update()
        {
            if (m_DelayedUpdateVisuals)
            {
                m_DelayedUpdateVisuals = false;
                UpdateVisuals();
            }
        }

        private void UpdateVisuals()
        {
            if (_data == null) return;

            bool isJoinEnable = false;
            // stateIdx picks the button sprite: 0 for not started or finished, 1 for running and
            // not joined, 2 for running and joined, so _buttonStateSprites needs at least 3
            // entries. A state matched by no branch below keeps index 0, a disabled button and
            // empty texts.
            int stateIdx = 0;
            string statetext = "";
            string process = "";
            if (_data.questState == QuestState.NotStarted)
            {
                isJoinEnable = false;
                statetext = "可参与";
                process = "";
            }
            else if (_data.questState == QuestState.Running)
            {
                isJoinEnable = true;
                statetext = "正在进行";
                if (_data.IsJoined)
                {
                    process = "等待开奖";
                    stateIdx = 2;
                }
                else
                {
                    stateIdx = 1;
                    if (_data.IsProgressFinished)
                    {
                        process = "您已达成抽奖条件";
                    }
                    else
                    {
                        process = string.Format("距离可参与还需领取{0}个红包", _data.progressRemaining);
                    }
                }
            }
            else if (_data.questState == QuestState.Finished)
            {
                isJoinEnable = false;
                statetext = "已结束";
                if (_data.IsJoined)
                {
                    process = "未中奖,请明天再来";
                }
                else
                {
                    process = "未参与抽奖";
                }
            }

            Sprite buttonSprite = _buttonStateSprites[stateIdx];

            _rewardCashText.text = string.Format("{0}元", _data.questRewardAmount);
            _userNumberText.text = string.Format("{0}名", _data.questRewardUserNumber);
            _roundText.text = string.Format("t{0}h", _data.questRoundNumber);
            _timeText.text = string.Format("{0:HH:mm}-{1:HH:mm}{2}", _data.questBeginTime, _data.questEndTime, statetext);
            // The colors and state sprites are indexed by the quest state's integer value, so both
            // arrays need one entry for each state value, in enum order.
            _timeText.color = _textStateColors[(int)_data.questState];
            // Disabling the Button component stops it from reacting to clicks, while its image
            // still shows the chosen sprite.
            _joinButton.enabled = isJoinEnable;
            _joinButton.image.sprite = buttonSprite;
            _progressText.text = process;
            _questStateImage.sprite = _questStateSprites[(int)_data.questState];
        }

        private void UpdateCachedReferences()
        {

        }
    }
}
