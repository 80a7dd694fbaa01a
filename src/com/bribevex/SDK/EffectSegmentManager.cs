namespace com.bribevex.SDK
{
    /// <summary>
    /// Segmented (multi-part) scene effects.
    /// </summary>
    public class EffectSegmentManager
    {
    }
}
