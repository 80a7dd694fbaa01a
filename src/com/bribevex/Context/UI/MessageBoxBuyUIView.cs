namespace com.bribevex.Context.UI
{
    /// <summary>
    /// The MessageBoxBuy screen: a message box with its own prefab.
    /// </summary>
    public class MessageBoxBuyUIView : MessageBoxUIView
    {
    }
}
