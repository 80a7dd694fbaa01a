namespace com.bribevex.Common
{
    /// <summary>
    /// Table/DailyTask: server-gift tasks, opened on day ItemDayIndex.
    /// </summary>
    public class TableTemplateDailyTask : TableTemplateBase
    {
        public int ItemDayIndex;

        public TableTemplateDailyTask(int lineIndex) : base(lineIndex) { }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref ItemDayIndex);
        }
    }
}
