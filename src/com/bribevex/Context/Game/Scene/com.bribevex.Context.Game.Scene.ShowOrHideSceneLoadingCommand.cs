/*
 * Opens or closes the SceneLoading UI, as IsShow asks. Closing waits NextLoadingCloseDelayTime
 * seconds in a task group named LoadingView, then resets that delay to zero. Opening first stops
 * that same group and skips the UI on the first scene entry.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using UnityEngine;
namespace com.bribevex.Context.Game.Scene
{
	public class ShowOrHideSceneLoadingCommand : SceneBaseCommand
	{
		[Inject]
		public bool IsShow { get; set; }
		public override void Execute()
		{
			if (IsShow)
			{
				ManagerMediator.TaskQueueManager.StopGroup("LoadingView");
				//显示加载界面
				if (!Singleton<SceneModel>.Instance.IsFirstEnterScene)
				{
					Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
					{
						UIName = UIDefine.Name.SceneLoading
					});
				}
				Model.NextIsNotResetScrollValue = false;
			}
			else
			{
				// A zero delay closes the UI at once; ChangeSceneCommand sets the delay to 0.05
				// before each change.
				if (MathUtils.IsEqual(Model.NextLoadingCloseDelayTime, 0))
				{
					Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.SceneLoading);
				}
				else
				{
					ManagerMediator.TaskQueueManager.Create("LoadingView").AddTaskQueue(() => { }, Model.NextLoadingCloseDelayTime)
					.Start(() =>
					{
						//关闭加载完成了 并且 逻辑层执行完成
						Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.SceneLoading);
						Model.NextLoadingCloseDelayTime = 0;
					});
				}
			}
		}
	}    // class ShowOrHideSceneLoadingCommand
}
