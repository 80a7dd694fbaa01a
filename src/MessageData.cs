/// <summary>
/// The data of a message named by one of the MessageTypeEum values, sent on the context
/// dispatcher or a signal.
/// </summary>
public class MessageData
{
    public MessageData(string msgType)
    {
    }
}
