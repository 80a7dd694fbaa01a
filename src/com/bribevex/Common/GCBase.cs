using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// Reply of the game server: errorCode 0 is success, any other code names a row of the wrong-text table.
    /// </summary>
    [Serializable]
    public class GCBase
    {
        public int errorCode;
    }
}
