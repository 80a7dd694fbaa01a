/*
 * Singleton that sorts red-packet signals into command, view and service groups, and only the view
 * group holds any. Its signals carry the opened amount to the have-open panel, a draw result, and
 * the refresh parameters for the main red-packet UI.
 */
using UnityEngine;
using com.bribevex.Common;
using strange.extensions.signal.impl;
using com.bribevex.SDK.RedPacket;

namespace com.bribevex.Context.Game.RedPacket
{
	public class RedPacketSignalManager : Singleton<RedPacketSignalManager>
	{
		public readonly CommandManager CommandSignalManager = new CommandManager();
		public readonly ViewManager ViewSignalManager = new ViewManager();
		public readonly ServiceManager ServiceSignalManager = new ServiceManager();

		public class CommandManager
		{
		}

		public class ViewManager
		{
            public Signal<float> RedPacketOpenHaveOpenPanelSignal = new Signal<float>();

            public Signal<GCRedPackDraw> RedPacketReceiveSubResultSignal = new Signal<GCRedPackDraw>();

			public Signal<RedPacketButtonParameter> RedPacketMainUIRefreshSignal =
				new Signal<RedPacketButtonParameter>();

		}

		public class ServiceManager
		{
		}
	}
}
