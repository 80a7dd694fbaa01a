namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// A dynamic UI effect opened through UIDynamicEffectManager; Active is false once it ended.
    /// </summary>
    public interface IUIDynamicEffectController
    {
        bool Active { get; }
    }
}
