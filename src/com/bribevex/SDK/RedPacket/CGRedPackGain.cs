namespace com.bribevex.SDK.RedPacket
{
    public class CGRedPackGain : CGRedPackBase
    {
        public CGRedPackGain() : base("redPackGain")
        {
        }
    }
}
