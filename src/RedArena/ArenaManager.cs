/*
 * Keeps the client's copy of the arena state and talks to the server. Request methods send request
 * messages, and each response handler listens on the message dispatcher. A handler rebuilds
 * ArenaInfo from the response's arena snapshot and broadcasts it on the context dispatcher. OnTick
 * is called periodically: it polls for the arena until a first snapshot arrives, then switches to
 * a slow heartbeat. Heartbeat responses also raise a defense notice when the newest defense record
 * differs from the id remembered in ArenaDataStore.
 */
using System;
using System.Linq;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using UnityEngine;
using IDispatcher = strange.extensions.dispatcher.api.IDispatcher;
using UnityInputTouch = UnityEngine.Input;


namespace RedArena {

public class ArenaManager {

    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher eventDispatcher { get; set; }

    [Inject]
    public Ball2kMessageSender messageSender { get; set; }

    [Inject(Ball2kContextKeys.MESSAGE_DISPATCHER)]
    public IEventDispatcher messageDispatcher { get; set; }

    [Inject]
    public ArenaDataStore arenaDataStore { get; set; }

    private ArenaInfo _arenaInfo;
    private ArenaMemberInfo _lastAttackResult;
    /// <summary>
    /// Stays at its default value until UpdateArena receives a non-null snapshot; isInitialized
    /// reads it.
    /// </summary>
    private RunningState _runningState;
    
    /// <summary>
    /// Both periods are in seconds of Unity's Time.time. The ready times start at zero, so the
    /// first eligible tick sends at once.
    /// </summary>
    private float _checkInfoPeriod = 10;
    private float _checkInfoReadyTime;
    private float _heartBeatPeriod = 600;
    private float _heartBeatReadyTime;

    [PostConstruct]
    public void Initialize() {
        // Registered once after injection; each handler casts e.data to its matching response
        // type.
        messageDispatcher.AddListener(ArenaMessageType.redArena_getRedArena, redArena_getRedArena);
        messageDispatcher.AddListener(ArenaMessageType.redArena_attackTarget, redArena_attackTarget);
        messageDispatcher.AddListener(ArenaMessageType.redArena_checkHeartBeat, redArena_checkHeartBeat);
        messageDispatcher.AddListener(ArenaMessageType.redArena_addTicket, redArena_addTicket);
        messageDispatcher.AddListener(ArenaMessageType.redArena_getTargetUsers, redArena_getTargetUsers);
    }

    public bool isInitialized => _runningState > default(RunningState);

    public ArenaMemberInfo lastAttackResult => _lastAttackResult;

    // 请求数据
    public void RequestArena() {
        messageSender.SendMessage(new CsArenaGetArena());
    }

    public void RequestAttack(int recordType, string recordId) {
        // Checked against the last received snapshot. With no snapshot yet or zero tickets, a
        // notice is dispatched and nothing is sent.
        if (_arenaInfo == null || _arenaInfo.source.tickets <= 0) {
            eventDispatcher.Dispatch(ArenaEventType.SpiNotice, "抢夺次数已用尽");
            return;
        }
        messageSender.SendMessage(new CsArenaAttackTarget{recordId=recordId, recordType=recordType});
    }

    public void RequestAddTicket() {
        messageSender.SendMessage(new CsArenaAddTicket());
    }

    public void RequestRefreshTarget() {
        messageSender.SendMessage(new CsArenaGetTargetUsers{ refreshFlag = 1 });
    }

    public void RequestCheckHeartBeat() {
        messageSender.SendMessage(new CsArenaCheckHeartBeat());
    }

    private void redArena_getRedArena(IEvent e) {
        Debug.LogFormat("[RedArena] redArena_getRedArena {0}", e.data);
        ScArenaGetArena resp = (ScArenaGetArena)e.data;
        UpdateArena(resp.redArena);
    }

    private void redArena_attackTarget(IEvent e) {
        Debug.LogFormat("[RedArena] redArena_attackTarget {0}", e.data);
        ScArenaAttackTarget resp = (ScArenaAttackTarget) e.data;
        UpdateArena(resp.redArena);
        // Stored before dispatching so the later GuessingGameEnd handling can read it through
        // lastAttackResult.
        var result = new ArenaMemberInfo(resp.attackTarget);
        _lastAttackResult = result;
        eventDispatcher.Dispatch(ArenaEventType.AttackResult, result);
    }

    private void redArena_checkHeartBeat(IEvent e) {
        Debug.LogFormat("[RedArena] redArena_checkHeartBeat {0}", e.data);
        ScArenaCheckHeartBeat resp = (ScArenaCheckHeartBeat) e.data;
        UpdateArena(resp.redArena);
        // Only the last record is compared, so one notice is raised per new newest record. The
        // stored id keeps it from repeating on later heartbeats.
        if (_arenaInfo?.defenseRecords?.Count > 0) {
            var lastRecord = _arenaInfo.defenseRecords.Last();
            if (!string.Equals(arenaDataStore.lastNoticeRecordId, lastRecord.id)) {
                arenaDataStore.lastNoticeRecordId = lastRecord.id;
                eventDispatcher.Dispatch(ArenaEventType.DefenseRecordNotice, lastRecord);
            }
        }
    }

    private void redArena_addTicket(IEvent e) {
        Debug.LogFormat("[RedArena] redArena_addTicket {0}", e.data);
        ScArenaAddTicket resp = (ScArenaAddTicket) e.data;
        UpdateArena(resp.redArena);
    }

    private void redArena_getTargetUsers(IEvent e) {
        Debug.LogFormat("[RedArena] redArena_getTargetUsers {0}", e.data);
        ScArenaGetTargetUsers resp = (ScArenaGetTargetUsers) e.data;
        UpdateArena(resp.redArena);
    }

    private void UpdateArena(PsArena psArena) {
        // A response without a snapshot leaves the state, the info and isInitialized unchanged and
        // dispatches nothing.
        if (psArena == null) {
            return;
        }
        _runningState = RunningState.Initialized;
        _arenaInfo = new ArenaInfo(psArena);
        eventDispatcher.Dispatch(ArenaEventType.ArenaInfo, _arenaInfo);
    }
    

    public void OnTick() {
        OnTickCheckArenaInfo();
        OnTickHeartBeat();
    }

    private void OnTickCheckArenaInfo() {
        // E.g. if not yet initialized at Time.time 25, this sends a request and waits until 35
        // before asking again.
        if (Time.time >= _checkInfoReadyTime && !isInitialized) {
            _checkInfoReadyTime = Time.time + _checkInfoPeriod;
            RequestArena();
        }
    }

    private void OnTickHeartBeat() {
        // Runs only after initialization; with the 600 period the heartbeat is sent at most once
        // every ten minutes.
        if (Time.time >= _heartBeatReadyTime && isInitialized) {
            _heartBeatReadyTime = Time.time + _heartBeatPeriod;
            RequestCheckHeartBeat();
        }
    }
}
}
