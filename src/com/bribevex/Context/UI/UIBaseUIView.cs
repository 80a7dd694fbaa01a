namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Base of the views that belong to the UI context itself (message boxes).
    /// </summary>
    public abstract class UIBaseUIView : UIView
    {
    }
}
