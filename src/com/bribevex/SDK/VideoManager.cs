namespace com.bribevex.SDK
{
    /// <summary>
    /// Video playback; the game plays its videos (ads) through the SDK wrappers, not through this.
    /// </summary>
    public class VideoManager
    {
    }
}
