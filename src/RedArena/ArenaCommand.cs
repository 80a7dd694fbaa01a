/*
 * Runs on the arena setup event, stays retained, and connects arena request events on the context
 * dispatcher to ArenaManager calls. Info, attack and heartbeat requests reach the manager, while
 * ticket and refresh requests are only logged.
 */
using strange.extensions.command.impl;
using UnityEngine;

namespace RedArena
{
    public class ArenaCommand : EventCommand
    {
        [Inject]
        public ArenaManager arenaManager { get; set; }

        public override void Execute()
        {
            // Retain keeps this command alive after Execute returns, so the listeners added below
            // stay registered and the injected manager stays reachable.
            Retain();

            dispatcher.AddListener(ArenaEventType.ArenaInfoReq, OnArenaInfoReq);
            dispatcher.AddListener(ArenaEventType.AttackReq, OnAttackReq);
            dispatcher.AddListener(ArenaEventType.RefreshTargetReq, OnRefreshTargetReq);
            dispatcher.AddListener(ArenaEventType.AddTicketReq, OnAddTicketReq);
            dispatcher.AddListener(ArenaEventType.CheckHeartBeatReq, () =>
            {
                arenaManager.RequestCheckHeartBeat();
            });

            Debug.LogFormat("[RedArena] ArenaCommand Initialized.");
        }

        private void OnAddTicketReq()
        {
            Debug.LogFormat("[RedArena] OnAddTicketReq.");
        }

        private void OnRefreshTargetReq()
        {
            Debug.LogFormat("[RedArena] OnRefreshTargetReq.");
        }

        /// <summary>
        /// The payload data must be an object array with an int at index 0 and a string at index 1;
        /// any other shape throws on the casts.
        /// </summary>
        private void OnAttackReq(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            Debug.LogFormat("[RedArena] OnAttackReq.");
            object[] values = (object[])payload.data;
            arenaManager.RequestAttack((int)values[0], (string)values[1]);
        }

        private void OnArenaInfoReq()
        {
            Debug.LogFormat("[RedArena] OnArenaInfoReq.");
            arenaManager.RequestArena();
        }
    }
}
