using com.bribevex.Common;
using com.bribevex.Context.UI;
using strange.extensions.command.impl;

namespace com.bribevex.Context
{
    /// <summary>
    /// Base of the game's commands, with the UI model and signals every command may use.
    /// </summary>
    public abstract class CommandBase : Command
    {
        public UISignalManager UISignalManager
        {
            get { return Singleton<UISignalManager>.Instance; }
        }

        public UIModel UIModel
        {
            get { return Singleton<UIModel>.Instance; }
        }
    }
}
