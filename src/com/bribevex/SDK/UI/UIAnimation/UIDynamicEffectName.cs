namespace com.bribevex.SDK.UI.UIAnimation
{
    /// <summary>
    /// Names of the UI dynamic effects.
    /// </summary>
    public enum UIDynamicEffectName
    {
        TxtClaimGold,
    }
}
