using System;

namespace com.bribevex.Context.Game.Shoot
{
    /// <summary>
    /// One tile of the number board: its number and its row in the column (0 at the top).
    /// </summary>
    [Serializable]
    public class ShootData
    {
        public int Num;
        public int Index;
    }
}
