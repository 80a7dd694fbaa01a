/// <summary>
/// Error codes the game server sends in system_error.code (as decimal text).
/// </summary>
public enum CodeDifinition
{
    /// <summary>Withdrawal refused: the order limit is reached.</summary>
    KnapsackNum_Limited = 1001,
}
