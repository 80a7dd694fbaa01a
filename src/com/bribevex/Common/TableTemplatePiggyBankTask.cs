/*
 * Reads one Table/PiggyBankTask row into a task's name, reward, required count and task type,
 * using the TaskType enum from the Tower namespace.
 */
using com.bribevex.Context.Game.Tower;

namespace com.bribevex.Common
{
    /// <summary>
    /// Table/PiggyBankTask: the 4 plan tasks (ids 1-4).
    /// </summary>
    public class TableTemplatePiggyBankTask : TableTemplateBase
    {
        public string name;
        public int rewardNum;
        public int taskNum;
        public TaskType taskType;

        public TableTemplatePiggyBankTask(int lineIndex) : base(lineIndex) { }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref name);
            s.Parse(LineIndex, ref rewardNum);
            s.Parse(LineIndex, ref taskNum);
            // taskType is the last of this row's columns read here.
            s.Parse(LineIndex, ref taskType);
        }
    }
}
