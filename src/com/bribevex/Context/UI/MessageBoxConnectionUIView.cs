namespace com.bribevex.Context.UI
{
    /// <summary>
    /// The MessageBoxConnection screen: a message box with its own prefab.
    /// </summary>
    public class MessageBoxConnectionUIView : MessageBoxUIView
    {
    }
}
