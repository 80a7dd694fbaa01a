using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace RedArena
{
    /// <summary>
    /// Joins the arena module to the game: sets its command up, shows its notices as tips, and
    /// sends the add-ticket and refresh requests of the home page to the server.
    /// </summary>
    public class RedArenaClient
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public ArenaManager arenaManager { get; set; }

        [PostConstruct]
        public void Initialize()
        {
            dispatcher.AddListener(ArenaEventType.SpiNotice, OnNotice);
            // The server checks the add-ticket cool-down and answers with the arena.
            dispatcher.AddListener(ArenaEventType.AddTicketReq, () => arenaManager.RequestAddTicket());
            dispatcher.AddListener(ArenaEventType.RefreshTargetReq, () => arenaManager.RequestRefreshTarget());
            dispatcher.Dispatch(ArenaEventType.CommandSetup);
            Debug.Log("[RedArena] RedArenaClient Initialized.");
        }

        void OnNotice(IEvent evt)
        {
            dispatcher.Dispatch(ApplicationCmd.TipsUI_Tips, evt.data as string);
        }
    }
}
