using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.Context.Game.GuangBo
{
    /// <summary>
    /// The marquee's context: the notice picked by GuangBoModel is shown on the column.
    /// </summary>
    public class GuangBoContext : SignalMVCSContext<GuangBoStartSignal>
    {
        public GuangBoContext(MonoBehaviour view) : base(view)
        {
        }

        protected override void MapBindings()
        {
            MapBindings<GuangBoSignalManager, GuangBoModel, GuangBoStartCommand>(Singleton<GuangBoSignalManager>.Instance, Singleton<GuangBoModel>.Instance);
            CommandBinder.Bind(Singleton<GuangBoSignalManager>.Instance.CommandSignalManager.GuangBoColumnSignal).To<GuangBoColumnCommand>();
        }
    }
}
