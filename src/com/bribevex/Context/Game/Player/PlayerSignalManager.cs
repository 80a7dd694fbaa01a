using com.bribevex.Common;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game.Player{
    /// <summary>
    /// 玩家Context启动信号
    /// </summary>
    public class PlayerStartSignal : Signal
    {
    }
    /// <summary>
    /// Holds the signal groups for the player context; all three groups currently declare no
    /// signals.
    /// </summary>
    public class PlayerSignalManager : Singleton<PlayerSignalManager>
    {
        /// <summary>
        /// 命令信号管理器
        /// </summary>
        public readonly CommandManager CommandSignalManager = new CommandManager();

        /// <summary>
        /// 视图信号管理器
        /// </summary>
        public readonly ViewManager ViewSignalManager = new ViewManager();

        /// <summary>
        /// 服务层信号管理器
        /// </summary>
        public readonly ServiceManager ServiceSignalManager = new ServiceManager();


        /// <summary>
        /// 命令信号管理器
        /// </summary>
        public class CommandManager
        {
        }

        /// <summary>
        /// 视图信号管理器
        /// </summary>
        public class ViewManager
        {
            
        }

        /// <summary>
        /// 服务层信号管理器
        /// </summary>
        public class ServiceManager
        {
        }
    }
}
