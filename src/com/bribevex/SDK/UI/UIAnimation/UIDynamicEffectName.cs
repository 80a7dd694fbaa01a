namespace com.bribevex.SDK.UI.UIAnimation
{
    public enum UIDynamicEffectName
    {
        TxtClaimGold,
    }
}
