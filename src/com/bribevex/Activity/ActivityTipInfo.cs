namespace com.bribevex.Activity
{
    // What the tip over the activity buttons says; no text hides it.
    public class ActivityTipInfo
    {
        public string text;
    }
}
