/*
 * Abstract UI view base that receives the red-packet model and signal manager by injection.
 */
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.RedPacket
{
	public abstract class RedPacketBaseUIView : UIView
	{
		[Inject] public RedPacketModel Model { set; get; }

		[Inject] public RedPacketSignalManager SignalManager { set; get; }
	}
}
