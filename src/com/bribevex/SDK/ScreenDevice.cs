namespace com.bribevex.SDK
{
    /// <summary>
    /// The screen's device settings.
    /// </summary>
    public class ScreenDevice
    {
    }
}
