/*
 * Base for player commands, giving each subclass the injected player model, player signal manager
 * and service.
 */
namespace com.bribevex.Context.Game.Player
{
    public abstract class PlayerBaseCommand : CommandBase
    {
        [Inject] public PlayerModel Model { get; set; }
        [Inject] public PlayerSignalManager SignalManager { get; set; }
        
        [Inject]
        public IGSService Service { get; set; }
    }
}
