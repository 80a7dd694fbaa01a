using com.bribevex.Common;

namespace com.bribevex.Context.Game
{
    /// <summary>
    /// 游戏服业务逻辑处理层命令基类
    /// </summary>
    public abstract class GameBaseCommand : CommandBase
    {
        /// <summary>
        /// 游戏Model
        /// </summary>
        [Inject]
        public GameModel Model { get; set; }
        /// <summary>
        /// 服务层接口
        /// </summary>
        [Inject]
        public IGSService Service { get; set; }
    }
}
