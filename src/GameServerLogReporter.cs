/*
 * Forwards player progress to the game server. Once injection finishes, it subscribes to named
 * events on the context dispatcher and turns each level or mission change into a client report,
 * tagged with a key from GameServerLogKeys and sent through the injected message sender.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using GameServerLogKeys = com.bribevex.spec.GameServerLogKeys;


    public class GameServerLogReporter
    {
        [Inject]
        public Ball2kMessageSender MessageSender { get; set; }

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher ContextDispatcher { get; set; }

        /// <summary>
        /// Runs after both properties are injected, so ContextDispatcher is already set when the
        /// listeners are added; nothing in this class removes them.
        /// </summary>
        [PostConstruct]
        public void Initialize()
        {
            ContextDispatcher.AddListener("Player_PlayerLevelChanged", OnPlayerLevelChanged);
            ContextDispatcher.AddListener("Player_MissionLevelChanged", OnPlayerMissionChanged);
            ContextDispatcher.AddListener("Ads_CommonEvent", OnAdsCommonEvent);
        }

        private void OnPlayerLevelChanged(IEvent e)
        {
            BaseInfo c = e.data as BaseInfo;
            MessageSender.SendSystemClientReport(GameServerLogKeys.PlayerLevel, c.Level);
        }
        private void OnPlayerMissionChanged(IEvent e)
        {
            BaseInfo c = e.data as BaseInfo;
            MessageSender.SendSystemClientReport(GameServerLogKeys.MissionLevel, c.Mission);
        }

        private void OnAdsCommonEvent(IEvent e)
        {
        }
    }
