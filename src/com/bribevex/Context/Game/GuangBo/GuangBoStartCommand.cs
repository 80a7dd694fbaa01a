namespace com.bribevex.Context.Game.GuangBo
{
    public class GuangBoStartCommand : CommandBase
    {
        public override void Execute()
        {
        }
    }
}
