namespace com.bribevex.Context.Game.IFix.Service.IGS
{
    /// <summary>
    /// The game server service the contexts bind to IGSService; no command calls it yet, so it
    /// has no members.
    /// </summary>
    public class GSService : IGSService
    {
    }
}
