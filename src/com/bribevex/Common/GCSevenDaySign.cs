using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// Reply to SIGN: the days signed so far in the sign-in that was asked for.
    /// </summary>
    [Serializable]
    public class GCSevenDaySign : GCBase
    {
        public int signDays;
    }
}
