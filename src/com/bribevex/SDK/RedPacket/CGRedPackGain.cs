namespace com.bribevex.SDK.RedPacket
{
    /// <summary>
    /// Request of the red-packet SDK: opens the waiting packet.
    /// </summary>
    public class CGRedPackGain : CGRedPackBase
    {
        public CGRedPackGain() : base("redPackGain")
        {
        }
    }
}
