/*
 * Reads one Table/PiggyBankWork row into a work task's name, reward and required time.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// Table/PiggyBankWork: the 5 work tasks (ids 1-5); taskTime is seconds online.
    /// </summary>
    public class TableTemplatePiggyBankWork : TableTemplateBase
    {
        public string name;
        public int rewardNum;
        public long taskTime;

        public TableTemplatePiggyBankWork(int lineIndex) : base(lineIndex) { }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref name);
            s.Parse(LineIndex, ref rewardNum);
            // taskTime is a long, so large second counts fit; keep this call last to match the
            // column order.
            s.Parse(LineIndex, ref taskTime);
        }
    }
}
