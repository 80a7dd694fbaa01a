/*
 * Holds serialized references to the five arena panels and exposes each read-only. ArenaMediator
 * receives it by injection and reaches every panel through these properties.
 */
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine.UI;

namespace RedArena {

public class ArenaView : View {
    [SerializeField] private ArenaHomeView _homeView;
    /// <summary>
    /// Only the serialized fields feed these getters, so the panel references are set in the
    /// editor.
    /// </summary>
    public ArenaHomeView homeView => _homeView;
    [SerializeField] private AttackHistoryView _attackHistoryView;
    public AttackHistoryView attackHistoryView => _attackHistoryView;
    [SerializeField] private DefenseNoticeView _defenseNoticeView;
    public DefenseNoticeView defenseNoticeView => _defenseNoticeView;
    [SerializeField] private BattleResultView _battleResultView;
    public BattleResultView battleResultView => _battleResultView;

    [SerializeField] private GuessingGameView _guessingGameView;
    public GuessingGameView guessingGameView => _guessingGameView;
}
}
