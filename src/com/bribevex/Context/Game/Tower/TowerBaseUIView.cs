/*
 * Base for Tower panel views, injecting the same model and signal manager the mediators receive.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Tower
{
    public abstract class TowerBaseUIView : UIView
    {
        [Inject] public TowerModel Model { get; set; }
        [Inject] public TowerSignalManager SignalManager { get; set; }
    }
}
