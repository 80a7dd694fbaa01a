using System;
using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// Reply to BEGINNER_DRAW_INFO: the beginner tasks already drawn.
    /// </summary>
    [Serializable]
    public class GCNewerAward : GCBase
    {
        public List<int> drawnTaskIds;
    }
}
