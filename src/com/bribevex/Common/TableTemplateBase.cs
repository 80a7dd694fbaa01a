namespace com.bribevex.Common
{
    /// <summary>
    /// One row of a config table. The first column is always TemplateId; subclasses read their
    /// own columns after it in MapData.
    /// </summary>
    public abstract class TableTemplateBase
    {
        public int TemplateId;

        /// <summary>
        /// 0-based position of the row in its table file.
        /// </summary>
        public int LineIndex { get; private set; }

        protected TableTemplateBase(int lineIndex)
        {
            LineIndex = lineIndex;
        }

        public virtual void MapData(ITableSerializer s)
        {
            s.Parse(LineIndex, ref TemplateId);
        }
    }
}
