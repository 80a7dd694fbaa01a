namespace com.bribevex.Common
{
    /// <summary>
    /// Table/AirDrop: reward multipliers; lines 1 and 2 are the x5 and x10 buttons.
    /// </summary>
    public class TableTemplateAirDrop : TableTemplateBase
    {
        public int rate;

        public TableTemplateAirDrop(int lineIndex) : base(lineIndex) { }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref rate);
        }
    }
}
