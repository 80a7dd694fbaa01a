using System;

namespace com.bribevex.Common
{
    // Reply to SIGN: the days signed so far in the sign-in that was asked for.
    [Serializable]
    public class GCSevenDaySign : GCBase
    {
        public int signDays;
    }
}
