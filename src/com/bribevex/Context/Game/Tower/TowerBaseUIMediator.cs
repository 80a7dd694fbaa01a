/*
 * Base for Tower mediators, giving each one the injected shared model and signal manager.
 */
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Tower
{
    public abstract class TowerBaseUIMediator : UIMediator
    {
        [Inject] public TowerModel Model { get; set; }
        [Inject] public TowerSignalManager SignalManager { get; set; }
    }
}
