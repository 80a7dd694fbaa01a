namespace com.bribevex.Context.Game.GuangBo
{
    // A notice waiting for the top of the screen (GuangBoModel keeps a queue of them; none is
    // queued yet).
    public class TopNoticeObject
    {
    }
}
