namespace com.bribevex.Common
{
    /// <summary>
    /// Message box kinds; the value is the TemplateId of its TableTemplateMessageBox row.
    /// </summary>
    public enum MessageBoxDictType
    {
        ExitTishi = 1,
    }
}
