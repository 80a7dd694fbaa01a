/*
 * Payload of RedPacketMainUIRefreshSignal: whether to refresh the button and whether the packet
 * animation may play.
 */
namespace com.bribevex.Context.Game.RedPacket
{
	public class RedPacketButtonParameter
	{
		public bool IsCanPlayRedPacketAnimation;
		public bool IsRefreshButton;
	}
}
