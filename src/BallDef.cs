/// <summary>
/// Row of the balls table, one per power: its reward on merge and its look.
/// </summary>
public class BallDef : BasedDef
{
    public int Value { get; set; }
    public int RewardExp { get; set; }
    public int RewardScore { get; set; }
    /// <summary>1-based index into GameView.ballColorMeshSkins.</summary>
    public int meshImg { get; set; }
}
