/*
 * Shows the battle outcome popup, with a win or loss group plus an amount line. Init wires the
 * close button and starts on a loss with zero.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.UI;
using IDispatcher = strange.extensions.dispatcher.api.IDispatcher;

namespace RedArena {

public class BattleResultView : ArenaBaseView {

    [SerializeField] private Button _closeButton;
    [SerializeField] private GameObject _lossGroup;
    [SerializeField] private GameObject _winGroup;
    [SerializeField] private Text _amountText;

    public void Init() {
        _closeButton.onClick.AddListener(() => {
            Close();
        });
        SetAmount(ArenaConsts.MemberStateLoss, 0);
    }

    public void SetAmount(int state, object amount) {
        bool won = state == ArenaConsts.MemberStateWin;
        _winGroup.SetActive(won);
        _lossGroup.SetActive(!won);
        // The amount must be numeric; with two default decimals, 1.5 shows as "+1.50元".
        _amountText.text = string.Format("+{0:F}元", amount);
    }
}
}
