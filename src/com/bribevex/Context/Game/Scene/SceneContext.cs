using strange.extensions.command.api;
using strange.extensions.context.api;
using UnityEngine;
using com.bribevex.Context.UI;
using com.bribevex.Common;

#if UNITY_EDITOR
using System;
using UnityEditor;
using strange.extensions.mediation.impl;
using Object = UnityEngine.Object;
#endif

namespace com.bribevex.Context.Game.Scene
{
	public class SceneContext : SignalMVCSContext<SceneStartSignal>
	{
		public SceneContext(MonoBehaviour view) : base(view)
		{
		}

		public override IContext Start()
		{
			base.Start();
			InjectionBinder.GetInstance<SceneStartSignal>().Dispatch();
			return this;
		}

		protected override void MapBindings()
		{
			MapBindings<SceneSignalManager, SceneModel, SceneStartCommand>(Singleton<SceneSignalManager>.Instance, Singleton<SceneModel>.Instance);

			BindUIView<SceneLoadingUIView, SceneLoadingUIMediator>();

			CommandBinder.Bind(Singleton<SceneSignalManager>.Instance.CommandSignalManager.ChangeSceneSignal)
				.To<ChangeSceneCommand>();

			CommandBinder.Bind(Singleton<SceneSignalManager>.Instance.CommandSignalManager.LoadSceneSignal)
				.To<LoadSceneCommand>();

			CommandBinder.Bind(Singleton<SceneSignalManager>.Instance.CommandSignalManager.PreloadSceneSignal)
				.To<PreloadSceneCommand>();

			CommandBinder.Bind(Singleton<SceneSignalManager>.Instance.CommandSignalManager.ShowOrHideSceneLoadingSignal)
				.To<ShowOrHideSceneLoadingCommand>();
		}
	}
}
