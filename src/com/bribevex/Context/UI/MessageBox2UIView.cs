namespace com.bribevex.Context.UI
{
    /// <summary>
    /// The MessageBox2 screen: a message box with its own prefab.
    /// </summary>
    public class MessageBox2UIView : MessageBoxUIView
    {
    }
}
