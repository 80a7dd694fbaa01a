/*
 * Home screen of the lottery. Init registers QuestListItemView as the row renderer, clears the
 * notice, user id and quest list, and wires three buttons to dispatch requests on the context
 * dispatcher. Quest rows arrive in two ways: assigning userQuests replaces the whole list, and
 * UpdateUserQuest swaps in a single changed quest.
 */
using System.Collections.Generic;
using Mmo;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace RedLottery
{
    public class HomeView : NoticeBasedView
    {
        [SerializeField, FormerlySerializedAs("closeButton")] private Button _closeButton;
        [SerializeField, FormerlySerializedAs("historyButton")] private Button _historyButton;
        [SerializeField, FormerlySerializedAs("ruleButton")] private Button _ruleButton;
        [SerializeField, FormerlySerializedAs("questItemList")] private UIList _questItemList;
        private IEnumerable<UserQuest> _userQuests;

        public IList<UserQuest> userQuests
        {
            set
            {
                // A null assignment is stored but keeps the existing rows, since UpdateVisuals
                // only replaces the list for a non-null value.
                _userQuests = value;
                UpdateVisuals();
            }
        }

        public void Init()
        {
            base.Init();

            _questItemList.itemRendererType = typeof(QuestListItemView);

            Reset();

            _closeButton.onClick.AddListener(() =>
            {
                Close();
                // Besides closing, this sends SetRightUpCount_State with the value 1 to the
                // context.
                contextDispatcher.Dispatch("SetRightUpCount_State", 1);
            }); 
            _historyButton.onClick.AddListener(() => { contextDispatcher.Dispatch(LotteryEventType.HistoryOpenReq); });
            _ruleButton.onClick.AddListener(() => { contextDispatcher.Dispatch(LotteryEventType.RuleOpenReq); });
        }


        private void Reset()
        {
            noticeText.text = "";
            userIdText.text = "";
            _questItemList.RemoveAll();
        }

        private void UpdateVisuals()
        {
            if (_userQuests != null)
                _questItemList.ReplaceAll(_userQuests);
        }

        public void UpdateUserQuest(UserQuest data)
        {
            _questItemList.ReplaceItem(data);
        }
    }
}
