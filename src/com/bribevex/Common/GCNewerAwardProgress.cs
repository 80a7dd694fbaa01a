using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// Reply to BEGINNER_DRAW: the beginner task was drawn.
    /// </summary>
    [Serializable]
    public class GCNewerAwardProgress : GCBase
    {
    }
}
