namespace com.bribevex.SDK.RedPacket
{
    // Told when the red-packet SDK has its first info from the server, and when a packet is opened.
    public interface RedPacketListener
    {
        void onInitSuccess();
        void onOpen();
    }
}
