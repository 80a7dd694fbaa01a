/*
 * One row of a daily-gold table read through ITableSerializer. After the base fields come an item
 * type that defaults to EMPTY, one skipped column, and an integer weight.
 */
using com.bribevex.Common;
using com.bribevex.Context.Game.Tower;

namespace com.bribevex.Activity
{
    public class TableTemplateDailyGold : TableTemplateBase
    {
        public ItemType itemType;
        public int weight;
        public TableTemplateDailyGold(int lineIndex):base(lineIndex){}

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(this.LineIndex, ref itemType, ItemType.EMPTY);
            // Parse and SkipField each consume the next field, so this call order has to follow
            // the column order.
            s.SkipField(this.LineIndex);
            s.Parse(this.LineIndex, ref weight);
        }
    }
}
