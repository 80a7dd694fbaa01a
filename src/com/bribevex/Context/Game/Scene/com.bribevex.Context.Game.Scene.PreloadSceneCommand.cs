/*
 * Starts preloading for the new scene. Execute resets both completion flags and briefly fills
 * PreloadedPrefabPools with one false entry per scene prefab pool name. It then launches
 * PreloadSceneAsync, which times DynamicSceneManager's scene preload and sets
 * IsPreloadSceneComplete when it ends. The other flag is set true at once.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace com.bribevex.Context.Game.Scene
{
	public class PreloadSceneCommand : SceneBaseCommand
	{
		public override void Execute()
		{
			Model.IsPreloadSceneComplete = false;
			Model.IsPreloadOtherComplete = false;
			Model.PreloadedPrefabPools.Clear();
			foreach (var keyValuePair in ManagerMediator.ScenePreloadedPrefabPoolManager.Prefabs)
			{
				// Dictionary.Add throws if two pools share a Name.
				Model.PreloadedPrefabPools.Add(keyValuePair.Value.Name, false);
			}

			ContextEntranceUtils.StaticStartCoroutine(PreloadSceneAsync());
			// The login, hall and combat preloads have nothing to load, so only the scene one is awaited.
			Model.IsPreloadOtherComplete = true;

			// The table is cleared before the preload finishes, because the coroutine has only run
			// up to its first yield when this line is reached.
			Model.PreloadedPrefabPools.Clear();   //清除缓存表
		}
		private IEnumerator PreloadSceneAsync()
		{
			Singleton<LogManager>.Instance.StartSingleStepWatch(LogManager.StopWatchType.PreloadSceneSingleDetail, "=====》场景预加载场景总时间");
			yield return ManagerMediator.DynamicSceneManager.PreloadSceneAsync();
			Singleton<LogManager>.Instance.PrintSingleStepWatch(LogManager.StopWatchType.PreloadSceneSingleDetail, "=====》场景预加载场景总时间");
			Model.IsPreloadSceneComplete = true;
		}
		private IEnumerator PreloadLoginAsync()
		{
			yield break;
		}
		private IEnumerator PreloadHallAsync()
		{
			yield break;
		}
		private IEnumerator PreloadCombatAsync()
		{
			yield break;
		}
		private static readonly AnimationId[] _preloadAnimationIds = new AnimationId[]
		{
			AnimationId.Walk, AnimationId.Stand, AnimationId.Stop,
			AnimationId.Turn
		};
	}
}
