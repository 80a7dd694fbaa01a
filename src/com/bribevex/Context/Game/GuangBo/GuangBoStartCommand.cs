namespace com.bribevex.Context.Game.GuangBo
{
    /// <summary>
    /// The marquee (GuangBo) context's start command.
    /// </summary>
    public class GuangBoStartCommand : CommandBase
    {
        public override void Execute()
        {
        }
    }
}
