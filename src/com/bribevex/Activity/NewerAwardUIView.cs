/*
 * Shows each beginner gift either as received or by its day label, using the server's drawn-task
 * list in the activity model. On show it paints from the current data, then asks the server again
 * and repaints on the answer. A draw request, once answered, re-asks for that state and signals
 * the rest of the UI.
 */
using com.bribevex.Common;
using com.bribevex.Context.Game.Activity;
using com.bribevex.SDK.UI;
using UnityEngine.UI;

namespace com.bribevex.Activity
{
    /// <summary>
    /// The beginner gift: gifts 1..3, each drawn once (the server keeps which were).
    /// </summary>
    public class NewerAwardUIView : ActivityBaseUIView
    {
        [AutoUIInject("Panel/Close")]
        public EventTriggerListener Close;
        [AutoUIInject("Panel/Record")]
        public EventTriggerListener Record;
        [AutoUIInject("Panel/Task?", 1, 3)]
        public EventTriggerListener[] Tasks;
        [AutoUIInject("Panel/Task?/Text", 1, 3)]
        public Text[] TaskTexts;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            // The first Refresh shows the cached state at once, and the request's callback
            // repaints when fresh data arrives.
            Refresh();
            MessageManager.Instance.SendNewerAwardInitMsg(Refresh);
        }

        public void Refresh()
        {
            for (int i = 0; i < TaskTexts.Length; i++)
            {
                TaskTexts[i].text = IsDrawn(i + 1) ? ManagerMediator.TextDict.GetString(TextDictType.PhoneReceivedTitle) : ManagerMediator.TextDict.GetString(TextDictType.DayEach, i + 1);
            }
        }

        public void Draw(int taskId)
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            if (IsDrawn(taskId))
            {
                return;
            }
            MessageManager.Instance.SendNewerAwardDrawMsg(taskId, () =>
            {
                MessageManager.Instance.SendNewerAwardInitMsg(Refresh);
                SignalManager.ViewSignalManager.NewerAwardSignal.Dispatch();
            });
        }

        private bool IsDrawn(int taskId)
        {
            GCNewerAward award = Model.serverActivityData.gcNewerAward;
            // No award data yet, or no drawn list, counts as not drawn, so the gift shows as
            // available.
            return null != award && null != award.drawnTaskIds && award.drawnTaskIds.Contains(taskId);
        }
    }
}
