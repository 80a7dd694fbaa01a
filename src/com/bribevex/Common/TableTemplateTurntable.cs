/*
 * Reads one Table/Turntable row into a wheel slice: the item id and its display name, the count
 * given and the slice's draw weight.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// Table/Turntable: wheel slices, TemplateId 1..N clockwise; weights out of 1000.
    /// </summary>
    public class TableTemplateTurntable : TableTemplateBase
    {
        public int itemId;
        public string itemName;
        public int count;
        public int weight;

        public TableTemplateTurntable(int lineIndex) : base(lineIndex) { }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref itemId);
            s.Parse(LineIndex, ref itemName);
            s.Parse(LineIndex, ref count);
            // Each Parse call fills the next column in call order.
            s.Parse(LineIndex, ref weight);
        }
    }
}
