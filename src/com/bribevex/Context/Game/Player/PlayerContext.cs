/*
 * Sets up the player context. MapBindings registers the existing PlayerSignalManager and
 * PlayerModel singleton instances together with PlayerStartCommand, then pairs each player UI view
 * type with its mediator type.
 */
using com.bribevex.Context.UI;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace com.bribevex.Context.Game.Player
{
    // 登陆游戏的上下文启动器
    public class PlayerContext : SignalMVCSContext<PlayerStartSignal>
    {
        public PlayerContext(MonoBehaviour view) : base(view)
        {
        }

        protected override void MapBindings()
        {
            #region 游戏数据单例
            //playerModel单例绑定
            MapBindings<PlayerSignalManager, PlayerModel, PlayerStartCommand>(PlayerSignalManager.Instance,
                PlayerModel.Instance);
            #endregion

            #region UI注册

            BindUIView<AntiAddictionUIView, AntiAddictionUIMediator>();
            BindUIView<RealNameAuthenticationUIView, RealNameAuthenticationUIMediator>();

            #endregion
        }
    }
}
