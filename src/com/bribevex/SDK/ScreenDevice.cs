namespace com.bribevex.SDK
{
    // The screen's device settings; the game reads nothing from it yet.
    public class ScreenDevice
    {
    }
}
