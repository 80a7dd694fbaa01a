/*
 * Mediator base that hands player mediators the injected player model and signal manager.
 */
namespace com.bribevex.Context.Game.Player
{
    public abstract class PlayerBaseUIMediator : UIMediator
    {
        [Inject]
        public PlayerModel Model { get; set; }

        [Inject]
        public PlayerSignalManager SignalManager { get; set; }
    }
}
