/*
 * Connects the arena panels to the arena manager and the rest of the game through the dispatcher.
 * On registration it initializes the five panels, lists them, hides them all and subscribes to
 * open requests, arena data and battle events. Each handler either fills panels from event data or
 * opens one. Full-screen panels close the others when they open, while the notice, guessing game
 * and battle result open on top. A repeating timer started in Start drives the manager's polling
 * and heartbeat.
 */
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityInputTouch = UnityEngine.Input;
using IDispatcher = strange.extensions.dispatcher.api.IDispatcher;
using RedLottery;

namespace RedArena {
public class ArenaMediator : EventMediator {

    [Inject]
    public ArenaView arenaView { get; set; }

    [Inject]
    public ArenaManager arenaManager { get; set; }

    [Inject]
    public Model model { get; set; }

    /// <summary>
    /// Every panel that OpenView may need to hide; filled in OnRegister.
    /// </summary>
    private List<ArenaBaseView> _allViews = new List<ArenaBaseView>();
    
    public LotteryView lotteryView;

    public override void OnRegister() {
        arenaView.homeView.Init();
        arenaView.attackHistoryView.Init();
        arenaView.battleResultView.Init();
        arenaView.defenseNoticeView.Init();
        arenaView.guessingGameView.Init();
        _allViews.Add(arenaView.homeView);
        _allViews.Add(arenaView.attackHistoryView);
        _allViews.Add(arenaView.battleResultView);
        _allViews.Add(arenaView.defenseNoticeView);
        _allViews.Add(arenaView.guessingGameView);
        arenaView.homeView.eventDispatcher.AddListener(ArenaBaseView.ViewOpen, () => {
        });
        // Closes every listed panel so the arena starts hidden.
        CloseView();
        dispatcher.AddListener(ArenaEventType.HomeOpenReq, OnHomeOpenReq);
        dispatcher.AddListener(ArenaEventType.DefenseRecordOpenReq, OnDefenseRecordOpenReq);
        dispatcher.AddListener(ArenaEventType.HistoryOpenReq, OnHistoryOpenReq);
        dispatcher.AddListener(ArenaEventType.OpenGuessingGame, () => OpenView(arenaView.guessingGameView, false));
        dispatcher.AddListener(ArenaEventType.ArenaInfo, OnArenaInfo);
        dispatcher.AddListener(ArenaEventType.DefenseRecordNotice, OnDefenseRecordNotice);
        dispatcher.AddListener(ArenaEventType.AttackResult, OnAttackResult);
        dispatcher.AddListener(ArenaEventType.GuessingGameEnd, OnGuessingGameEnd);
        dispatcher.AddListener(ArenaEventType.SetArenaScale, SetScale);
        dispatcher.AddListener(ArenaEventType.SetRevangeActive, SetRevangeActive);
    }

    private void Start() {
        // Starts at once and repeats every 10 seconds, so the manager's own timers are only
        // checked that often.
        InvokeRepeating(nameof(OnTick), 0, 10);
    }

    private void OnTick() {
        arenaManager?.OnTick();
    }

    private void OnHomeOpenReq() {
        Debug.LogFormat("[RedArena] OnHomeOpenReq.");
        OpenView(arenaView.homeView);
        // The home panel opens first, then current data is requested.
        dispatcher.Dispatch(ArenaEventType.ArenaInfoReq);
    }

    private void OnDefenseRecordOpenReq() {
        Debug.LogFormat("[RedArena] OnHomeOpenReq.");
        OpenView(arenaView.homeView);
        // Selects the defense stack child and then its toggle; the toggle step also hides the
        // revenge tip.
        arenaView.homeView.SetViewStackSelectedIndex(1);
        arenaView.homeView.SetToggleIsEnemyToggle();
        dispatcher.Dispatch(ArenaEventType.ArenaInfoReq);
    }

    private void OnHistoryOpenReq() {
        Debug.LogFormat("[RedArena] OnHistoryOpenReq.");
        OpenView(arenaView.attackHistoryView);
    }

    private void OnArenaInfo(IEvent payload) {
        Debug.LogFormat("[RedArena] OnArenaInfo.");
        var info = (ArenaInfo)payload.data;
        arenaView.homeView.SetTicketNumber(info.source.tickets);
        arenaView.homeView.SetAddTicketReady(info.addTicketReadyDate);
        arenaView.homeView.SetTargetUsers(info.targetUsers);
        arenaView.homeView.SetDefenseRecords(info.defenseRecords);
        arenaView.attackHistoryView.SetAttackRecords(info.attackRecords);
        arenaView.attackHistoryView.SetTotalAttacks(info.source.totalAttacks);
    }

    private void OnDefenseRecordNotice(IEvent payload) {
        Debug.LogFormat("[RedArena] OnDefenseRecordNotice.");
        var recorder = (ArenaMemberInfo)payload.data;
        if (lotteryView == null) {
            lotteryView = FindObjectOfType<LotteryView>();
        }
        // Nothing happens unless the game-wide isIosShowBox flag is set.
        if (GameSignalManager.getInstance().isIosShowBox) {
            model.isCanFirstGetMyEatInfo = true;
            dispatcher.Dispatch("UIController_Send_BallGetMyEat");
            // The notice is skipped while the guessing game is active or a lottery panel reports
            // an active view, so it does not cover them.
            if (!arenaView.guessingGameView.gameObject.activeInHierarchy && (lotteryView == null || !lotteryView.ReturnAnyViewGameObjectActive())) {
                OpenView(arenaView.defenseNoticeView, false);
                arenaView.defenseNoticeView.SetNotice(recorder.displayUsername, recorder.source.loss);
            }
        }
    }

    private void OnAttackResult(IEvent payload) {
        Debug.LogFormat("[RedArena] OnAttackResult.");
        var attackResult = (ArenaMemberInfo)payload.data;
        bool win = attackResult.source.state == ArenaConsts.MemberStateWin;
        // The guessing game runs before the result screen; its GuessingGameEnd event leads to
        // OnGuessingGameEnd.
        OpenView(arenaView.guessingGameView, false);
        arenaView.guessingGameView.StartNewGame(win);
    }

    private void OnGuessingGameEnd(IEvent payload) {
        var result = arenaManager.lastAttackResult;
        // Returns without showing anything if no attack result has been received yet.
        if (result == null) return;
        OpenView(arenaView.battleResultView, false);
        arenaView.battleResultView.SetAmount(result.source.state, result.source.bonus);

        model.isCanFirstGetMyEatInfo = true;
        dispatcher.Dispatch("UIController_Send_BallGetMyEat");
    }

    private void OpenView(ArenaBaseView targetView, bool closeOthers = true) {
        // Opens the target before closing the rest; the target is excluded from CloseView, so it
        // stays open.
        targetView.Open();
        if (closeOthers) {
            CloseView(targetView);
        }
    }

    private void CloseView(Component excludeView = null) {
        foreach (var view in _allViews) {
            // Null entries are skipped, as is the excluded view.
            if (view != excludeView && view != null) {
                view.Close();
            }
        }
    }

    public void SetScale(IEvent da) {
        // The event data must be a boxed int; the notice panel is scaled by it on all three axes.
        var s = (int)da.data;
        arenaView.defenseNoticeView.transform.localScale = new Vector3(s, s, s);
    }

    public void SetRevangeActive() {
        arenaView.homeView.SetRevengeActive();
    }
}
}
