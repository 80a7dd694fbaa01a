/*
 * Drives the arena's main panel: a tab bar whose toggles select one child of a view stack, a
 * target list, a defense record list, a ticket count and an add-ticket button with a countdown.
 * Buttons only dispatch request events on the context dispatcher, and data arrives through the Set
 * methods. Init must run once before use: it resets the panel, finds the button's two texts, wires
 * the listeners and starts a one-second timer. That timer compares the stored ready time with the
 * local clock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Mmo.Mui;
using strange.extensions.context.api;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.UI;
using IDispatcher = strange.extensions.dispatcher.api.IDispatcher;

namespace RedArena {
public class ArenaHomeView : ArenaBaseView {
    [SerializeField] private Button _closeButton;
    [SerializeField] private GameObject _tabBar;
    [SerializeField] private Toggle _targetUserTabBtn;
    [SerializeField] private GameObject _viewStack;
    [SerializeField] private UIList _targetUserList;
    [SerializeField] private UIList _defenseRecordList;
    
    [SerializeField] private Text _ticketText;
    [SerializeField] private Button _addTicketButton;
    private Text _addTicketButtonText;
    private Text _addTicketButtonTimeText;
    [SerializeField] private Button _refreshTargetButton;
    [SerializeField] private Button _historyButton;
    [SerializeField] private GameObject _emptyDefenseText;
    
    [SerializeField] private GameObject _enemyRevengeTip;

    /// <summary>
    /// MinValue means no cooldown, so the button stays enabled until SetAddTicketReady is called.
    /// </summary>
    private DateTime _addTicketReadyTime = DateTime.MinValue;

    public void Init() {
        Reset();
        // Inactive texts are included so the hidden one is found. The button needs at least two
        // Text children: the first is its label and the second is the countdown.
        var childText = _addTicketButton.GetComponentsInChildren<Text>(true);
        _addTicketButtonText = childText[0];
        _addTicketButtonTimeText = childText[1];
        _closeButton.onClick.AddListener(() => {
            Close();
        });
        _historyButton.onClick.AddListener(() => {
            contextDispatcher.Dispatch(ArenaEventType.HistoryOpenReq);
        });
        _addTicketButton.onClick.AddListener(() => {
            contextDispatcher.Dispatch(ArenaEventType.AddTicketReq);
        });
        _refreshTargetButton.onClick.AddListener(() => {
            contextDispatcher.Dispatch(ArenaEventType.RefreshTargetReq);
        });
        var toggles = _tabBar.GetComponentsInChildren<Toggle>();
        foreach (var toggle in toggles) {
            // The index is copied into a local on each iteration, so each closure keeps its own
            // tab number, which matches the stack child to show.
            int toggleIndex = System.Array.IndexOf(toggles, toggle);
            toggle.onValueChanged.AddListener(selected => {
                if (selected) {
                    SetViewStackSelectedIndex(_viewStack, toggleIndex);
                }
            });
        }
        // The first tick runs one second after Init, then every second.
        InvokeRepeating(nameof(AddTicketCountDownTick), 1, 1);
    }

    public void SetTargetUsers(IList targetUsers) {
        _targetUserList.ReplaceAllInPlace(targetUsers);
    }

    public void SetDefenseRecords(IList targetUsers) {
        // Copies in reverse order so the last record is shown first, e.g. [a, b, c] becomes [c, b,
        // a]; a null list gives an empty copy.
        List<ArenaMemberInfo> reverse = new List<ArenaMemberInfo>();
        if (targetUsers != null) {
            for (int i = targetUsers.Count - 1; i > -1; i--) {
                reverse.Add((ArenaMemberInfo)targetUsers[i]);
            }
        }
        _defenseRecordList.ReplaceAllInPlace(reverse);
        bool isEmpty = targetUsers == null || targetUsers.Count == 0;
        _emptyDefenseText.SetActive(isEmpty);
    }
    
    public void SetTicketNumber(int value) {
        _ticketText.text = $"{value}";
    }

    public void SetAddTicketReady(DateTime dateTime) {
        _addTicketReadyTime = dateTime;
    }
    
    /// <summary>
    /// While the ready time is still ahead, shows the timer and disables the button; e.g. 90
    /// seconds left shows "01:30".
    /// </summary>
    private void AddTicketCountDownTick() {
        var ts = _addTicketReadyTime - DateTime.Now;
        if (ts.TotalSeconds > 0) {
            _addTicketButtonTimeText.gameObject.SetActive(true);
            _addTicketButtonText.gameObject.SetActive(false);
            _addTicketButton.interactable = false;
            _addTicketButtonTimeText.text = $"{ts.Minutes:00}:{ts.Seconds:00}";
        }
        else {
            _addTicketButtonTimeText.gameObject.SetActive(false);
            _addTicketButtonText.gameObject.SetActive(true);
            _addTicketButton.interactable = true;
        }
    }

    private void Reset() {
        SetTicketNumber(0);
        _targetUserList.RemoveAll();
        _defenseRecordList.RemoveAll();
        var toggles = _tabBar.GetComponentsInChildren<Toggle>();
        // Turning the first tab on makes tab 0 the selected one, and the stack is also set
        // directly.
        toggles[0].isOn = true;
        SetViewStackSelectedIndex(_viewStack, 0);
    }

    public void SetViewStackSelectedIndex(int index) {
        SetViewStackSelectedIndex(_viewStack, index);
    }

    public void SetToggleIsEnemyToggle() {
        var toggles = _tabBar.GetComponentsInChildren<Toggle>();
        // Turning the second toggle on fires its listener, which selects stack index 1.
        toggles[1].isOn = true;
        _enemyRevengeTip.SetActive(false);
    }

    public void SetRevengeActive() {
        _enemyRevengeTip.SetActive(true);
    }

    private void SetViewStackSelectedIndex(GameObject go, int index) {
        for (int i = 0; i < go.transform.childCount; i++) {
            go.transform.GetChild(i).gameObject.SetActive(i == index);
            // Selecting the child named "Group2" hides the revenge tip.
            if (i == index && go.transform.GetChild(i).gameObject.name == ("Group2")) {
                _enemyRevengeTip.SetActive(false);
            }
        }
        // The refresh button is shown only on the first tab.
        _refreshTargetButton.gameObject.SetActive(index == 0);
    }
}
}
