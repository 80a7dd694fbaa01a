namespace com.bribevex.Context.UI
{
    /// <summary>
    /// The MessageBox1 screen: a message box with its own prefab.
    /// </summary>
    public class MessageBox1UIView : MessageBoxUIView
    {
    }
}
