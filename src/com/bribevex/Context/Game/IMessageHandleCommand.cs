namespace com.bribevex.Context.Game
{
    /// <summary>
    /// A command run for a server message; the message is injected as MessageContent.
    /// </summary>
    public interface IMessageHandleCommand
    {
        object MessageContent { get; set; }
    }
}
