using com.bribevex.SDK.UI;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// A view's click, carrying the clicked EventTriggerListener.
    /// </summary>
    public class ClickSignal : Signal<EventTriggerListener>
    {
    }
}
