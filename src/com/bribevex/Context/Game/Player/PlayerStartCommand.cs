/*
 * Start command registered in PlayerContext; its Execute body is empty.
 */
namespace com.bribevex.Context.Game.Player{
    public class PlayerStartCommand : CommandBase
    {
        public override void Execute()
        {
        }
    }    
}
