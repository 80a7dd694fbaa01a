/*
 * Abstract command base that injects the red-packet model, signal manager and IGSService into
 * red-packet commands.
 */
using strange.extensions.command.api;
using strange.extensions.context.api;

namespace com.bribevex.Context.Game.RedPacket
{
	public abstract class RedPacketBaseCommand : CommandBase
	{
		[Inject] public RedPacketModel Model { set; get; }

		[Inject] public RedPacketSignalManager SignalManager { set; get; }

		[Inject] public IGSService Service { set; get; }
	}
}
