namespace com.bribevex.SDK
{
    // Video playback; the game plays its videos (ads) through the SDK wrappers, not through this.
    public class VideoManager
    {
    }
}
