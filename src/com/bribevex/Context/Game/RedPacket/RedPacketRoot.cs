/*
 * Scene root component that creates the red-packet context in Awake.
 */
using UnityEngine;

namespace com.bribevex.Context.Game.RedPacket
{
	public class RedPacketRoot : ContextRoot<RedPacketRoot, RedPacketContext>
	{
		void Awake()
		{
			Context = new RedPacketContext(this);
		}
	}
}
