/*
 * Singleton for scene-wide state. It holds the current scene id with its table template, the list
 * of opened-scene snapshots, flags for preloaded prefab pools, the loading task queue and the
 * preload completion flags. Setting CurrentSceneId also looks up the matching TableTemplateScene.
 * CurrentSceneType reads from that template and returns the invalid enum value while no template
 * is loaded. IsPreloadComplete turns true only once both preload flags are set.
 */
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using UnityEngine.SceneManagement;

namespace com.bribevex.Context.Game.Scene
{
	public class SceneModel : Singleton<SceneModel>, IModelSingleton
	{
		#region 变量

		public class OpenedSceneData
		{
			public SceneId SceneId = TypeUtils.GetEnumInvalid<SceneId>();
			public List<UIDefine.Name> FullScreenUINames;

			public readonly Dictionary<UIDefine.Name, List<UIDefine.Name>> PopupUINames =
				new Dictionary<UIDefine.Name, List<UIDefine.Name>>();

			/// <summary>
			/// Returns null and changes nothing when the target is null. PopupUINames is added to
			/// rather than replaced, so a key that is already present makes Dictionary.Add throw;
			/// fill a fresh instance.
			/// </summary>
			public static OpenedSceneData SetValue(OpenedSceneData openedSceneData, SceneId sceneId,
				List<UIDefine.Name> fullScreenUINames,
				Dictionary<UIDefine.Name, List<UIDefine.Name>> popupUINames)
			{
				if (openedSceneData == null)
				{
					return null;
				}

				openedSceneData.SceneId = sceneId;
				openedSceneData.FullScreenUINames = ContainerUtils.ToList(fullScreenUINames);
				foreach (var kvp in popupUINames)
				{
					openedSceneData.PopupUINames.Add(kvp.Key, ContainerUtils.ToList(kvp.Value));
				}

				return openedSceneData;
			}

			/// <summary>
			/// Appends into containers the caller supplies. The popup dictionary must not already
			/// hold any of these keys, and FullScreenUINames must have been set, or the loop
			/// throws.
			/// </summary>
			public void GetValue(List<UIDefine.Name> fullScreenUINames,
				Dictionary<UIDefine.Name, List<UIDefine.Name>> popupUINames)
			{
				foreach (var fullScreenUIName in FullScreenUINames)
				{
					fullScreenUINames.Add(fullScreenUIName);
				}

				foreach (var kvp in PopupUINames)
				{
					popupUINames.Add(kvp.Key, ContainerUtils.ToList(kvp.Value));
				}
			}
		}

		public readonly List<OpenedSceneData> OpenedScenes = new List<OpenedSceneData>();
		public readonly Dictionary<string, bool> PreloadedPrefabPools = new Dictionary<string, bool>();

		private SceneId _currentSceneId;

		public SceneId CurrentSceneId
		{
			set
			{
				_currentSceneId = value;
				// The template table is keyed by the enum's integer value.
				Template = ManagerMediator.DataManager.GetTableData<TableTemplateScene>((int) _currentSceneId);
			}
			get { return _currentSceneId; }
		}

		public SceneType CurrentSceneType
		{
			get
			{
				if (Template == null)
				{
					return TypeUtils.GetEnumInvalid<SceneType>();
				}

				return Template.SceneType;
			}
		}

		public bool IsChangeScene { get; set; }
		public TableTemplateScene Template { get; private set; }
		#endregion 变量

		#region 加载场景

		public TaskQueue LoadSceneTaskQueue { set; get; }

		public float NextLoadingCloseDelayTime;
		public bool NextIsNotResetScrollValue = false;
		#endregion 加载场景

		#region 预先加载

		public bool IsPreloadSceneComplete { get; set; }
		public bool IsPreloadOtherComplete { get; set; }
		public bool IsPreloadComplete => IsPreloadSceneComplete && IsPreloadOtherComplete;

		public bool IsFirstEnterScene { set; get; }

		#endregion 预先加载

		#region ModelSingleton生命周期

		public void Init()
		{
			// Writes the invalid id straight to the field, which skips the setter. No template
			// lookup runs, so Template stays null and CurrentSceneType reports the invalid type.
			_currentSceneId = TypeUtils.GetEnumInvalid<SceneId>();
		}

		public void Clear()
		{
		}

		public void OnLoadData()
		{
		}

		public void OnHumanLoginBefore()
		{
		}

		public void OnHumanLogin()
		{
		}

		public void OnHumanLoginAfter()
		{
		}

		public void AfterEnterHallScene()
		{
		}

		public void Tick(float deltaTimeInSecond)
		{
		}

		#endregion ModelSingleton生命周期

		#region 公开方法
		/// <summary>
		/// Marks a pool as preloaded, whether or not its name was already recorded.
		/// </summary>
		public void UsePreloadedPrefabPool(string prefabPoolName)
		{
			if (PreloadedPrefabPools.ContainsKey(prefabPoolName))
			{
				PreloadedPrefabPools[prefabPoolName] = true;
				return;
			}

			PreloadedPrefabPools.Add(prefabPoolName, true);
		}
		#endregion 公开方法
	}
}
