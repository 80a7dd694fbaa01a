/*
 * Loading screen whose slider is fed each frame by the scene model's load task queue. The progress
 * is kept in a static field, so it carries over between shows and never moves backwards. Refresh
 * decides whether a new show starts again from zero. When IsNextVersion is true, the slider is
 * hidden.
 */
using System;
using com.bribevex.Common;
using com.bribevex.SDK;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Scene
{
	public class SceneLoadingUIView : SceneBaseUIView
	{
		[AutoUIInject] public Slider Slider;
		[AutoUIInject("Bg/BackgroundLeft")] public Image BackgroundLeft;
		[AutoUIInject("Bg/BackgroundRight")] public Image BackgroundRight;
		[AutoUIInject] public Text Tip;

		private static float _percent;

		protected override void InitAfterShow()
		{
			base.InitAfterShow();
			Refresh(Singleton<SceneModel>.Instance.NextIsNotResetScrollValue);
			if (ConfigManager.AppInfoConfig.IsNextVersion())
			{
				Slider.gameObject.SetActiveSilent(false);
				return;
			}
		}

		protected override void AfterInitAfterShow()
		{
		}

		protected override void UpdateView(float deltaTimeInSecond)
		{
			if (Singleton<SceneModel>.Instance.LoadSceneTaskQueue == null)
			{
				return;
			}

			// Max keeps the bar from moving backwards: with 0.6 already shown, a queue that
			// reports 0.4 still leaves 0.6.
			_percent = Math.Max(_percent, Singleton<SceneModel>.Instance.LoadSceneTaskQueue.ProcessedPercent);
			UpdateProgress(_percent);
		}

		void UpdateProgress(float percent)
		{
			// Truncates to whole percent and caps at 100, so 0.457 becomes 45 and is shown as
			// 0.45.
			Slider.value = Math.Min((long) (percent * 100), 100) * 0.01f;
		}

		public void Refresh(bool nextIsNotResetScrollValue)
		{
			if (!nextIsNotResetScrollValue)
			{
				_percent = 0;
			}

			UpdateProgress(_percent);
		}
	}
}
