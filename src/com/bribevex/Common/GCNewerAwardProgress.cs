using System;

namespace com.bribevex.Common
{
    // Reply to BEGINNER_DRAW: the beginner task was drawn.
    [Serializable]
    public class GCNewerAwardProgress : GCBase
    {
    }
}
