namespace com.bribevex.SDK
{
    /// <summary>
    /// Scene effects. The game spawns none through it, so a scene change has nothing to clear.
    /// </summary>
    public class EffectManager
    {
        public void Clear()
        {
        }
    }
}
