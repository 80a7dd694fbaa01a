namespace com.bribevex.SDK
{
    // Segmented (multi-part) scene effects; nothing in the game plays one yet.
    public class EffectSegmentManager
    {
    }
}
