namespace com.bribevex.SDK.RedPacket
{
    public class CGRedPackRand : CGRedPackBase
    {
        public CGRedPackRand() : base("redPackRand")
        {
        }
    }
}
