namespace com.bribevex.Common
{
    // PHONE_DRAW_V2: the fields and signature of CGPhoneInit.
    public class CGPhoneDraw : CGPhoneInit
    {
        public CGPhoneDraw(int _level) : base(_level)
        {
            this.path = "PHONE_DRAW_V2";
        }
    }
}
