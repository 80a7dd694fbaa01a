/*
 * Shows Content in one shared prompt object on the End layer and hides it two seconds later.
 */
using com.bribevex.Common;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Shows a short message (toast) on the top layer for two seconds.
    /// </summary>
    public class ShowPromptCommand : CommandBase
    {
        private const float ShowTime = 2f;
        private const string TaskGroup = "UIPrompt";

        [Inject]
        public string Content { get; set; }

        public override void Execute()
        {
            GameObject prompt = UIModel.GetLayerObject(SortingLayerType.End, "Prompt");
            prompt.TouchComponent<Text>().text = Content;
            prompt.SetActive(true);
            // Stopping the group first drops a hide queued by an earlier prompt. A new message
            // then replaces the old one and stays for its full two seconds.
            ManagerMediator.TaskQueueManager.StopGroup(TaskGroup);
            ManagerMediator.TaskQueueManager.DelayAction(() => prompt.SetActive(false), ShowTime, TaskGroup);
        }
    }
}
