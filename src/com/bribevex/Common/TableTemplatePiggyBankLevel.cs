/*
 * Reads one Table/PiggyBankLevel row: the level number, a money amount as a float and a target
 * count as a long.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// Table/PiggyBankLevel: piggy-bank levels; row paperMoneyLevel + 1 is the next target.
    /// </summary>
    public class TableTemplatePiggyBankLevel : TableTemplateBase
    {
        public int level;
        public float money;
        public long targetNum;

        public TableTemplatePiggyBankLevel(int lineIndex) : base(lineIndex) { }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            // Parse calls carry no column name, so their order must match the columns.
            s.Parse(LineIndex, ref level);
            s.Parse(LineIndex, ref money);
            s.Parse(LineIndex, ref targetNum);
        }
    }
}
