/*
 * Base for red-packet message-handling commands; the message payload arrives injected into
 * MessageContent as a plain object.
 */
using strange.extensions.command.api;
using strange.extensions.context.api;

namespace com.bribevex.Context.Game.RedPacket
{
	public abstract class RedPacketBaseMessageHandleCommand : RedPacketBaseCommand, IMessageHandleCommand
	{
		[Inject] public object MessageContent { set; get; }
	}
}
