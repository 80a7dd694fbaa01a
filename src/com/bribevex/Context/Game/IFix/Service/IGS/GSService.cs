namespace com.bribevex.Context.Game.IFix.Service.IGS
{
    /// <summary>
    /// The game server service the contexts bind to IGSService.
    /// </summary>
    public class GSService : IGSService
    {
    }
}
