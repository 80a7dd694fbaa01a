/*
 * Abstract mediator base that gives red-packet UI mediators the RedPacketModel and
 * RedPacketSignalManager by injection.
 */
using com.bribevex.Common;
using strange.extensions.mediation.api;

namespace com.bribevex.Context.Game.RedPacket
{
	public abstract class RedPacketBaseUIMediator : UIMediator
	{
		[Inject] public RedPacketModel Model { set; get; }

		[Inject] public RedPacketSignalManager SignalManager { set; get; }
	}
}
