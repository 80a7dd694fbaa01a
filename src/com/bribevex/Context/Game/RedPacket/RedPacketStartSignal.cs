using UnityEngine;
using strange.extensions.signal.impl;
using com.bribevex.Common;
using strange.extensions.command.api;
using strange.extensions.mediation.api;
using com.bribevex.Context.UI;

#if UNITY_EDITOR
using System;
using UnityEditor;
using strange.extensions.mediation.impl;
using Object = UnityEngine.Object;
#endif

namespace com.bribevex.Context.Game.RedPacket
{
	public class RedPacketStartSignal : Signal
	{
	}
}
