/// <summary>
/// A message named by one of the MessageTypeEum values, sent on the context dispatcher or a signal.
/// </summary>
public class MessageData
{
    public string msgType;

    public MessageData(string msgType)
    {
        this.msgType = msgType;
    }
}
