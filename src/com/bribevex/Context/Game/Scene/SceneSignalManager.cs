/*
 * Singleton that holds the scene signals, and only its command group has any. SceneContext binds
 * the change, load, preload and loading-screen show-or-hide signals to commands. The two
 * load-finish step signals and the after-show-camera signal are declared here but are not bound in
 * SceneContext.
 */
using com.bribevex.Common;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game.Scene
{
	public class SceneSignalManager : Singleton<SceneSignalManager>
	{
		public readonly CommandManager CommandSignalManager = new CommandManager();
		public readonly ViewManager ViewSignalManager = new ViewManager();
		public readonly ServiceManager ServiceSignalManager = new ServiceManager();

		public class CommandManager
		{
			public readonly Signal<ChangeSceneCommand.CommandParam> ChangeSceneSignal = new Signal<ChangeSceneCommand.CommandParam>();
			public readonly Signal LoadSceneSignal = new Signal();
			public readonly Signal PreloadSceneSignal = new Signal();
			public readonly Signal OnLoadSceneFinishStep1Signal = new Signal();
			public readonly Signal OnLoadSceneFinishStep2Signal = new Signal();
			public readonly Signal OnAfterShowCameraSignal = new Signal();
			public readonly Signal<bool> ShowOrHideSceneLoadingSignal = new Signal<bool>();
		}

		public class ViewManager
		{
		}

		public class ServiceManager
		{
		}
	}
}
