using System.Collections.Generic;
using com.bribevex.ALocalStorage;
using com.bribevex.Common;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Tower
{
    /// <summary>
    /// The guide: groups of steps (both counted from 1) shown one at a time on the Guide screen.
    /// The group reached is saved, so a finished group is not shown again.
    /// </summary>
    public class GuideManager : Singleton<GuideManager>
    {
        private const string GuideGroupKey = "guideGroupIndex";

        public int curGroupIndex = Singleton<PlayerPrefsSystem>.Instance.GetInt(GuideGroupKey, 1);
        public int curGroupStep = 1;

        private readonly List<GuideStep> guideSteps = new List<GuideStep>();

        public GuideStep GetGuideStepByIndexAndStep(int groupIndex, int step)
        {
            return guideSteps.Find(s => s.groupIndex == groupIndex && s.step == step);
        }

        public bool IsContainsGuideGroup(int groupIndex, GuideStep guideStep)
        {
            return GetGuideStepByIndexAndStep(groupIndex, guideStep.step) != null;
        }

        // Shows the current step; an open Guide screen shows again with it.
        public void DoGuide()
        {
            if (GetGuideStepByIndexAndStep(curGroupIndex, curGroupStep) != null)
            {
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                {
                    UIName = UIDefine.Name.Guide
                });
            }
        }

        public void CloseGuideView()
        {
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.Guide);
        }

        public void SaveGuide()
        {
            Singleton<PlayerPrefsSystem>.Instance.SetInt(GuideGroupKey, curGroupIndex, true);
        }
    }
}
