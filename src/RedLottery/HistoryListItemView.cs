/*
 * Renders one lottery history row. Assigning data stores a UserQuest and marks the row dirty, and
 * the next Update writes the reward amount and the month, day and hour of the quest's end time
 * into the two labels. The dirty flag starts true, so the first frame also runs the update, which
 * does nothing until data is set.
 */
using System;
using Mmo;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace RedLottery
{
    public class HistoryListItemView : MonoBehaviour, IItemRenderer
    {
        [FormerlySerializedAs("timeText"),SerializeField] private Text _timeText;
        [FormerlySerializedAs("rewardCashText"),SerializeField] private Text _rewardCashText;

        private UserQuest _data;


        public void Awake()
        {
            _timeText.text = "";
            _rewardCashText.text = "";
        }

        public object data
        {
            get => _data;
            set
            {
                // The cast throws for anything other than a UserQuest or null. A null value leaves
                // the labels as they are, because UpdateVisuals returns early.
                _data = (UserQuest) value;
                m_DelayedUpdateVisuals = true;
            }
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
            if (_data == null)
            {
                return;
            }
            _rewardCashText.text = $"{_data.questRewardAmount}元";
            _timeText.text = $"{_data.questEndTime:MM月dd日HH时} 已开奖";
        }

        private void UpdateCachedReferences()
        {
        }

        private bool m_DelayedUpdateVisuals = true;
    }
}
