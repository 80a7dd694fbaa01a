/*
 * A popup telling the player they were robbed, filled from the username and loss of a defense
 * record. Closing it asks the home panel to show the revenge tip, and the detail button requests
 * the home panel's defense list.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.UI;
using IDispatcher = strange.extensions.dispatcher.api.IDispatcher;

namespace RedArena {

public class DefenseNoticeView : ArenaBaseView {

    [SerializeField] private Button _closeButton;
    [SerializeField] private Button _detailButton;
    [SerializeField] private Text _noticeText;
    private string _noticePattern = "您在世界抢夺中被用户{0}抢走了{1:F}元";

    public void Init() {
        _closeButton.onClick.AddListener(() => {
            Close();
            contextDispatcher.Dispatch(ArenaEventType.SetRevangeActive);
        });
        _detailButton.onClick.AddListener(() => {
            contextDispatcher.Dispatch(ArenaEventType.DefenseRecordOpenReq);
        });
        SetNotice("");
    }

    public void SetNotice(object user, object amount) {
        // The user fills {0} and the amount {1:F}, so the loss prints with fixed decimals.
        SetNotice(string.Format(_noticePattern, user, amount));
    }

    public void SetNotice(string text) {
        _noticeText.text = text;
    }
}
}
