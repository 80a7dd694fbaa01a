/*
 * Reads one Table/PhoneDrawShow row into the icon, name and item type shown on one wheel slot,
 * after the base fields.
 */
using com.bribevex.Context.Game.Tower;

namespace com.bribevex.Common
{
    /// <summary>
    /// Table/PhoneDrawShow: the 8 slots of the phone-chip wheel.
    /// </summary>
    public class TableTemplatePhoneDrawShow : TableTemplateBase
    {
        public string Icon;
        public string Name;
        public ItemType ItemType;

        public TableTemplatePhoneDrawShow(int lineIndex) : base(lineIndex) { }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref Icon);
            s.Parse(LineIndex, ref Name);
            // ItemType.EMPTY is passed as the fallback value for this enum cell.
            s.Parse(LineIndex, ref ItemType, ItemType.EMPTY);
        }
    }
}
