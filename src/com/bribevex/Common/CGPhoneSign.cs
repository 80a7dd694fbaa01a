namespace com.bribevex.Common
{
    // PHONE_SIGN_V2: the fields and signature of CGPhoneInit.
    public class CGPhoneSign : CGPhoneInit
    {
        public CGPhoneSign(int _level) : base(_level)
        {
            this.path = "PHONE_SIGN_V2";
        }
    }
}
