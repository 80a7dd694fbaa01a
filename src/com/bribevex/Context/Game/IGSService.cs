namespace com.bribevex.Context.Game
{
    /// <summary>
    /// Game server service injected into commands; the contexts bind GSService to it.
    /// </summary>
    public interface IGSService
    {
    }
}
