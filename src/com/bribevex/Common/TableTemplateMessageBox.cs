/*
 * Reads one Table/MessageBox row into the title, body, warning and two button texts a message box
 * shows; base.MapData runs first, then each Parse call fills one field.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// Table/MessageBox: texts of a message box, TemplateId = (int)MessageBoxDictType.
    /// </summary>
    public class TableTemplateMessageBox : TableTemplateBase
    {
        public string Title;
        public string Content1;
        public string WarningContent;
        public string ConfirmText;
        public string CancelText;

        public TableTemplateMessageBox(int lineIndex) : base(lineIndex) { }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            // Parse gets no column name, so these calls must follow the table's column order.
            s.Parse(LineIndex, ref Title);
            s.Parse(LineIndex, ref Content1);
            s.Parse(LineIndex, ref WarningContent);
            s.Parse(LineIndex, ref ConfirmText);
            s.Parse(LineIndex, ref CancelText);
        }
    }
}
