namespace com.bribevex.Activity
{
    /// <summary>
    /// What the tip over the activity buttons says; no text hides it.
    /// </summary>
    public class ActivityTipInfo
    {
        public string text;
    }
}
