namespace RedArena
{
    /// <summary>
    /// Idle is 0, the default, so a new or unset state reads as Idle.
    /// </summary>
    public enum GuessingGameState
    {
        /// <summary>
        /// 空闲
        /// </summary>
        Idle,

        /// <summary>
        /// 开始和结束新的一局（还没出拳）
        /// </summary>
        RoundStarted,

        /// <summary>
        /// 出拳中
        /// </summary>
        OptionSelected,
    }
}
