/*
 * Start command that the red-packet context maps alongside its start signal.
 */
using strange.extensions.command.api;

namespace com.bribevex.Context.Game.RedPacket
{
	public class RedPacketStartCommand : CommandBase
	{
		public override void Execute()
		{
		}
	}
}
