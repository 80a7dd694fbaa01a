namespace com.bribevex.Common
{
    /// <summary>
    /// Table/WrongTextDict: the prompt for a server error code (TemplateId).
    /// </summary>
    public class TableTemplateWrongTextDict : TableTemplateBase
    {
        public string Content;

        public TableTemplateWrongTextDict(int lineIndex) : base(lineIndex) { }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref Content);
        }
    }
}
