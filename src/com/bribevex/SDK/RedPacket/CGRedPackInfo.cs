namespace com.bribevex.SDK.RedPacket
{
    /// <summary>
    /// Request of the red-packet SDK: the packet state.
    /// </summary>
    public class CGRedPackInfo : CGRedPackBase
    {
        public CGRedPackInfo() : base("redPackInfo")
        {
        }
    }
}
