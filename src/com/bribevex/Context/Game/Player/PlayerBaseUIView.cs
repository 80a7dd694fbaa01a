/*
 * UI view base that gives player views the injected player model and player signal manager through
 * property injection.
 */
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Player
{
    /// <summary>
    /// 增加了注入部分的UIView
    /// </summary>
    public abstract class PlayerBaseUIView : UIView
    {
        [Inject]
        public PlayerModel Model { get; set; }

        [Inject]
        public PlayerSignalManager SignalManager { get; set; }
    }
}
