/*
 * Shows the player's attack records and a total-attacks line; Init clears both and wires the close
 * button.
 */
using System.Collections;
using Mmo.Mui;
using strange.extensions.context.api;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.UI;
using IDispatcher = strange.extensions.dispatcher.api.IDispatcher;

namespace RedArena {
public class AttackHistoryView : ArenaBaseView {
    [SerializeField] private Button _closeButton;
    [SerializeField] private UIList _attackRecordList;
    [SerializeField] private Text _noticeText;

    private string _noticePattern = "抢夺成功总次数:{0}";

    [Inject]
    public ArenaDataStore arenaDataStore { get; set; }

    public void Init() {
        Reset();
        _closeButton.onClick.AddListener(() => {
            // Closing returns to home through HomeOpenReq instead of calling Close. That request
            // opens the home panel and hides this one.
            contextDispatcher.Dispatch(ArenaEventType.HomeOpenReq);
        });
    }

    public void SetAttackRecords(IList data) {
        _attackRecordList.ReplaceAllInPlace(data);
    }

    public void SetTotalAttacks(object value) {
        // The value fills the {0} slot of the notice pattern.
        _noticeText.text = string.Format(_noticePattern, value);
    }

    private void Reset() {
        _attackRecordList.RemoveAll();
        SetTotalAttacks(0);
    }
}
}
