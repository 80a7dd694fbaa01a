using strange.extensions.signal.impl;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// UIContext.Start dispatches this to run the UI start command.
    /// </summary>
    public class UIStartSignal : Signal
    {
    }
}
