/*
 * Runs the loading phase of a scene change. Execute builds a task queue with one task, which
 * starts the music coroutine and fires PreloadSceneSignal, and the queue waits until
 * Model.IsPreloadComplete is true. The queue then calls AfterSceneLoad. AfterSceneLoad fires both
 * finish signals in order, hides the loading screen and clears IsChangeScene, which lets a waiting
 * ChangeSceneCommand proceed.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.Audio;
using com.bribevex.SDK.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace com.bribevex.Context.Game.Scene
{
	public class LoadSceneCommand : SceneBaseCommand
	{
		public override void Execute()
		{
			Model.LoadSceneTaskQueue = ManagerMediator.TaskQueueManager.Create().AddTaskQueue(() =>
			{
				Singleton<LogManager>.Instance.PrintWatch("加载场景");
				ContextEntranceUtils.StaticStartCoroutine(PlayBgmAudio());
				SignalManager.CommandSignalManager.PreloadSceneSignal.Dispatch();
			}, null, null, () =>
			{
				return Model.IsPreloadComplete;
			}, 0);
			Model.LoadSceneTaskQueue.Start(AfterSceneLoad);
		}
		private void AfterSceneLoad()
		{
			Model.LoadSceneTaskQueue = null;
			SignalManager.CommandSignalManager.OnLoadSceneFinishStep1Signal.Dispatch();
			// Step 2 carries the EndAction that ChangeSceneCommand registered, so that action runs
			// after the step 1 listeners.
			SignalManager.CommandSignalManager.OnLoadSceneFinishStep2Signal.Dispatch();
			SignalManager.CommandSignalManager.ShowOrHideSceneLoadingSignal.Dispatch(false);
			Model.IsChangeScene = false;
			ContextEntranceUtils.CanShellDestory = true;
		}
		private IEnumerator PlayBgmAudio()
		{
			yield return new WaitForEndOfFrame();
			float time = 0;
			if (ManagerMediator.GameRecord.System.IsMusicOn)
			{
				time = Singleton<SceneModel>.Instance.NextLoadingCloseDelayTime + ChangeSceneCommand.ChangeSceneCloseDelayTime;
			}
			if (!ManagerMediator.GameRecord.System.IsSoundEffectOn)
			{
				ManagerMediator.AudioManager.StopAudio(AudioManager.AudioSetType.Short);
			}
			ManagerMediator.AudioManager.SetMute(AudioManager.AudioSetType.Music, false);
		}
	}
}
