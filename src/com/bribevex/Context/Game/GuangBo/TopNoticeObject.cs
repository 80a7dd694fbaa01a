namespace com.bribevex.Context.Game.GuangBo
{
    // A notice waiting for the top of the screen.
    public class TopNoticeObject
    {
        public string Content;
    }
}
