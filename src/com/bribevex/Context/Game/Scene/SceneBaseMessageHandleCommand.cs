/*
 * Scene command base that also receives, by injection, the message object a handler command is
 * asked to process.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Scene
{
    public abstract class SceneBaseMessageHandleCommand : SceneBaseCommand, IMessageHandleCommand
    {
        [Inject]
        public object MessageContent { get; set; }         // 导入要处理的消息
    }
}
