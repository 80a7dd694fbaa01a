/*
 * Switches the game from the current scene to another in stages spread over several frames.
 * Execute resets the time scale and the UI mask and records whether a scene was already set. It
 * then queues a step gated on no change being in progress; that step marks the change, shows the
 * loading screen and starts UnloadOldScene. UnloadOldScene pushes the old scene onto the history
 * and tears down views, managers and pools. StartToLoadSceneAsync then sets the new scene id,
 * restores or opens UIs, frees assets, wires the caller's callbacks to the finish signals and
 * fires LoadSceneSignal.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.Audio;
using com.bribevex.SDK.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace com.bribevex.Context.Game.Scene
{
	public class ChangeSceneCommand : SceneBaseCommand
	{
		[Inject]
		public ChangeSceneCommand.CommandParam Param { get; set; }
		/// <summary>
		/// Copied into NextLoadingCloseDelayTime before each change, and also read by
		/// LoadSceneCommand.PlayBgmAudio.
		/// </summary>
		public static float ChangeSceneCloseDelayTime = 0.05f;
		public class CommandParam : ICloneable
		{
			public SceneId SceneId = TypeUtils.GetEnumInvalid<SceneId>();
			public UIDefine.Name UIName = TypeUtils.GetEnumInvalid<UIDefine.Name>();
			public Action EndAction;
			public bool IsReturnToOldScene;			           // 是否返回旧场景？
			public Action AfterShowCameraAction;                // 资源加载完成并显示相机后执行的回调，用于在相机显示后继续执行处理
			public object Clone()
			{
				return MemberwiseClone();
			}
		}
		public override void Execute()
		{
			Time.timeScale = 1;
			Singleton<UIModel>.Instance.IsUIMaskShow = false;
			// An undefined CurrentSceneId means no scene has been entered yet, and
			// ShowOrHideSceneLoadingCommand skips the loading UI in that case.
			if (TypeUtils.IsEnumDefined<SceneId>(Model.CurrentSceneId))
			{
				Model.IsFirstEnterScene = false;
			}
			else
			{
				Model.IsFirstEnterScene = true;
			}

			// The action is passed with the condition !IsChangeScene.
			// LoadSceneCommand.AfterSceneLoad clears that flag when a load ends, and the action
			// sets it again.
			ManagerMediator.TaskQueueManager.DelayAction(null, () =>
{
	Model.IsChangeScene = true;
	Singleton<LogManager>.Instance.StartWatch();
	Model.NextLoadingCloseDelayTime = ChangeSceneCloseDelayTime;
	Singleton<SceneSignalManager>.Instance.CommandSignalManager.ShowOrHideSceneLoadingSignal.Dispatch(true);
	ContextEntranceUtils.StaticStartCoroutine(UnloadOldScene());
}, () => (!Model.IsChangeScene));
		}
		private IEnumerator UnloadOldScene()
		{
			Singleton<LogManager>.Instance.PrintWatch("卸载旧场景");
			yield return null;
			if (!Param.IsReturnToOldScene)
			{
				// Only forward changes push the old scene id, with its full-screen and popup UI
				// names, onto OpenedScenes; returns trim that history in ShowUIsAfterChangeScene
				// instead.
				Model.OpenedScenes.Add(SceneModel.OpenedSceneData.SetValue(new SceneModel.OpenedSceneData(), Model.CurrentSceneId, UIModel.FullScreenUINames.ToList(), UIModel.PopupUINames));
			}

			GameObjectHelper.SetActiveSilent(UIModel.GuangBoColumn, false);
			UISignalManager.ShowOrHideSceneBackgroundSignal.Dispatch(false, TypeUtils.GetEnumInvalid<SpriteId>());
			GameObjectHelper.SetActiveSilent(UIModel.BattleCanvas.gameObject, false); //隐藏以前场景战斗特效

			UISignalManager.CloseAllUIBeforeChangeSceneSignal.Dispatch();
			Singleton<UIModel>.Instance.IsShowWaitServerResponse = false; //防止切场景之前打开等待异常的协议 界面永远无法关闭

			if (ManagerMediator.UIDynamicEffectManager != null)
			{
				ManagerMediator.UIDynamicEffectManager.Clear();
			}
			ManagerMediator.AudioManager.UnPauseAudio(AudioManager.AudioSetType.Music);
			ManagerMediator.DynamicSceneManager.Clear();
			ManagerMediator.ActorObjectManager.Destroy();
			ManagerMediator.EffectManager.Clear();
			ManagerMediator.PrefabPoolManager.DeleteAllPrefabPools();
			// The yields between teardown stages spread the work over several frames before the
			// new load starts.
			yield return null;

			UIModel.DestroyAllCachedUIViews();
			yield return null;

			yield return StartToLoadSceneAsync();
		}
		private IEnumerator StartToLoadSceneAsync()
		{
			Model.IsPreloadSceneComplete = false;
			Model.IsPreloadOtherComplete = false;
			Model.CurrentSceneId = Param.SceneId;
			// The shallow copy keeps AfterShowCameraAction, which is cleared on Param further
			// down.
			CommandParam progressParam = Param.Clone() as CommandParam;
			ShowUIsAfterChangeScene(progressParam);
			while (AbstractResourceLoader.UnUsesLoaders.Count > 0)
			{
				AbstractResourceLoader.DoGarbageCollect();
			}
			yield return Resources.UnloadUnusedAssets();
			System.GC.Collect();
			// Clearing first leaves only this change's EndAction on the signal that
			// LoadSceneCommand.AfterSceneLoad dispatches once loading ends.
			SignalManager.CommandSignalManager.OnLoadSceneFinishStep2Signal.RemoveAllListeners();
			if (Param.EndAction != null)
			{
				SignalManager.CommandSignalManager.OnLoadSceneFinishStep2Signal.AddListener(Param.EndAction);
			}
			SignalManager.CommandSignalManager.OnAfterShowCameraSignal.RemoveAllListeners();
			if (Param.AfterShowCameraAction != null)
			{
				SignalManager.CommandSignalManager.OnAfterShowCameraSignal.AddListener(Param.AfterShowCameraAction);
				Param.AfterShowCameraAction = null;
			}

			SignalManager.CommandSignalManager.LoadSceneSignal.Dispatch();
		}
		private void ShowUIsAfterChangeScene(CommandParam param)
		{
			if (param.IsReturnToOldScene)
			{
				// 回退场景
				for (int i = Model.OpenedScenes.Count - 1; i >= 0; --i)
				{
					// Searches the history from the newest entry; if the target scene is absent,
					// the list is left unchanged.
					if (Model.OpenedScenes[i].SceneId == param.SceneId)
					{
						if (i == Model.OpenedScenes.Count - 1)
						{
							break;
						}
						// Drops the entries above the match. For example, with history A, B, C and
						// a return to A, RemoveRange(1, 2) leaves only A.
						Model.OpenedScenes.RemoveRange(i + 1, Model.OpenedScenes.Count - i - 1);
						break;
					}
				}
				if (Model.OpenedScenes.Count > 0)
				{
					Model.OpenedScenes[Model.OpenedScenes.Count - 1].GetValue(UIModel.FullScreenUINames, UIModel.PopupUINames);
				}
				if (TypeUtils.IsEnumDefined<UIDefine.Name>(param.UIName))
				{
					UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
					{
						UIName = param.UIName
					});
				}
				else
				{
					// With no UI name to open, the former UIs are reopened with HallMain passed.
					UISignalManager.BackOpenFormerUIsSignal.Dispatch(UIDefine.Name.HallMain);
				}
			}
			else
			{
				// 切换场景
				if (TypeUtils.IsEnumDefined<UIDefine.Name>(param.UIName))
				{
					UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
					{
						UIName = param.UIName
					});
				}
			}
		}
	}
}
