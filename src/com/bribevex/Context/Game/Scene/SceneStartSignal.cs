/*
 * Parameterless signal that SceneContext dispatches after its base Start has run.
 */
using com.bribevex.Common;
using strange.extensions.command.api;
using strange.extensions.mediation.api;
using strange.extensions.signal.impl;
using UnityEngine;

namespace com.bribevex.Context.Game.Scene
{
	public class SceneStartSignal : Signal
	{
	}
}
