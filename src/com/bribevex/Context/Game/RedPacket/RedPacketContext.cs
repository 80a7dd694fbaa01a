/*
 * Strange IoC context for the red-packet feature: maps the singleton signal manager and model
 * together with the start command, then binds the main red-packet UI view to its mediator.
 */
using UnityEngine;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.RedPacket
{
	public class RedPacketContext : SignalMVCSContext<RedPacketStartSignal>
	{
		public RedPacketContext(MonoBehaviour view) : base(view)
		{
		}

		protected override void MapBindings()
		{
			MapBindings<RedPacketSignalManager, RedPacketModel, RedPacketStartCommand>(
				Singleton<RedPacketSignalManager>.Instance, Singleton<RedPacketModel>.Instance);

			BindUIView<RedPacketMainUIView, RedPacketMainUIMediator>();
		}
	}
}
