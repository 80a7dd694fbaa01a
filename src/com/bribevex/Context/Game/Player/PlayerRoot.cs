/*
 * Unity component that creates the PlayerContext in Awake, passing itself as the context's view.
 */
using com.bribevex.Context.UI;
using strange.extensions.mediation.impl;

namespace com.bribevex.Context.Game.Player
{
    /// <summary>
    /// 上下文启动类上下文启动类，启动业务的上下文
    /// </summary>
    public class PlayerRoot : ContextRoot<PlayerRoot, PlayerContext>
    {
        private void Awake()
        {
            Context = new PlayerContext(this);
        }
    }
}
