namespace com.bribevex.Context.Game.GuangBo
{
    /// <summary>
    /// A notice waiting for the top of the screen (GuangBoModel keeps a queue of them).
    /// </summary>
    public class TopNoticeObject
    {
    }
}
