/*
 * Base class for outgoing requests. Sending blocks UI raycasts at once. If the block is still on
 * after a 1.5 delay, the wait-for-server indicator is shown as well.
 */
using UnityEngine.Events;
namespace com.bribevex.Common
{
    public class CGBase
    {
        /// <summary>
        /// Holds the action name, which subclasses set in their constructors.
        /// </summary>
        protected string path;

        protected string Md5Key = "YOUR_SIGN_KEY";

        public virtual void SendMessage(int timeout = 5000)
        {
            bool b = MessageManager.Instance.IsOpenLog;
            Singleton<Context.UI.UIModel>.Instance.UIBlockRaycastShow = true;
            ManagerMediator.TaskQueueManager.DelayAction(() =>
            {
                if (Singleton<Context.UI.UIModel>.Instance.UIBlockRaycastShow)
                {
                    Singleton<Context.UI.UIModel>.Instance.IsShowWaitServerResponse = true;
                }
            }, 1.5f, null);
        }
    }
}
