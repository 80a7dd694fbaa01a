using System;

namespace com.bribevex.Common
{
    // Reply to PHONE_SIGN_V2: the phone-chip state after today's sign-in.
    [Serializable]
    public class GCPhoneSign : GCPhoneInit
    {
    }
}
