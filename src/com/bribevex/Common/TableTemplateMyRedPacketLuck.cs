namespace com.bribevex.Common
{
    /// <summary>
    /// Table/MyRedPacketLuck: the 3-card draw; ItemType is EMPTY, GOLD or anything else for money.
    /// </summary>
    public class TableTemplateMyRedPacketLuck : TableTemplateBase
    {
        public int Weight;
        public string ItemType;
        public int Count;

        /// <summary>
        /// Sum of all rows' weights.
        /// </summary>
        public static int WeightTotle
        {
            get
            {
                int total = 0;
                ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateMyRedPacketLuck>(row => total += row.Weight);
                return total;
            }
        }

        public TableTemplateMyRedPacketLuck(int lineIndex) : base(lineIndex) { }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref Weight);
            s.Parse(LineIndex, ref ItemType);
            s.Parse(LineIndex, ref Count);
        }
    }
}
