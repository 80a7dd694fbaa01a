namespace com.bribevex.SDK.RedPacket
{
    /// <summary>
    /// Request of the red-packet SDK: asks whether a packet is ready.
    /// </summary>
    public class CGRedPackRand : CGRedPackBase
    {
        public CGRedPackRand() : base("redPackRand")
        {
        }
    }
}
