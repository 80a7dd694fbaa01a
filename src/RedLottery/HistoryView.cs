/*
 * Shows the history list. Init sets the row renderer type and empties the list, the close button
 * dispatches HomeOpenReq on the context dispatcher, and SetHistoryItems replaces every row with
 * the given records.
 */
using System.Collections;
using Mmo;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace RedLottery
{
    public class HistoryView : NoticeBasedView
    {
        [FormerlySerializedAs("closeButton"),SerializeField] private Button _closeButton;
        [FormerlySerializedAs("historyList"),SerializeField] private UIList _historyList;


        public void Init()
        {
            base.Init();

            _historyList.itemRendererType = typeof(HistoryListItemView);

            _closeButton.onClick.AddListener(() =>
            {
                contextDispatcher.Dispatch(LotteryEventType.HomeOpenReq);
            });
            _historyList.RemoveAll();
        }


        public void SetHistoryItems(IEnumerable data)
        {
            _historyList.ReplaceAll(data);
        }
    }
}
