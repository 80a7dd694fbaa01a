/*
 * Reads one row of the phone sign-in reward table: the base reads TemplateId, then MapData reads
 * Icon, Desc and Gold from that row.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// Table/PhoneSign: the 7 daily sign-in rewards of the phone-chip activity.
    /// </summary>
    public class TableTemplatePhoneSign : TableTemplateBase
    {
        public string Icon;
        public string Desc;
        public int Gold;

        public TableTemplatePhoneSign(int lineIndex) : base(lineIndex) { }

        public override void MapData(ITableSerializer s)
        {
            // The base call must come first, as TemplateId is the row's first column; each Parse
            // then takes the next column in order.
            base.MapData(s);
            s.Parse(LineIndex, ref Icon);
            s.Parse(LineIndex, ref Desc);
            s.Parse(LineIndex, ref Gold);
        }
    }
}
