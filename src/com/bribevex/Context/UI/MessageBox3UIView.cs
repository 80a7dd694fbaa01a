namespace com.bribevex.Context.UI
{
    /// <summary>
    /// The MessageBox3 screen: a message box with its own prefab.
    /// </summary>
    public class MessageBox3UIView : MessageBoxUIView
    {
    }
}
