namespace com.bribevex.SDK.RedPacket
{
    /// <summary>
    /// Told when the red-packet SDK has its first info from the server, and when a packet is opened.
    /// </summary>
    public interface RedPacketListener
    {
        void onInitSuccess();
        void onOpen();
    }
}
