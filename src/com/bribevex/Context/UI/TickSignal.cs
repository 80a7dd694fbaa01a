using strange.extensions.signal.impl;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// A frame of an open view, carrying the seconds since the last one.
    /// </summary>
    public class TickSignal : Signal<float>
    {
    }
}
