namespace com.bribevex.SDK
{
    // Scene effects. The game spawns none through it, so a scene change has nothing to clear.
    public class EffectManager
    {
        public void Clear()
        {
        }
    }
}
