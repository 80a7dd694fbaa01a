using System;
using System.Collections.Generic;

namespace com.bribevex.Common
{
    // Reply to BEGINNER_DRAW_INFO: the beginner tasks already drawn.
    [Serializable]
    public class GCNewerAward : GCBase
    {
        public List<int> drawnTaskIds;
    }
}
