/// <summary>
/// Experience needed to leave one player level, keyed by the level Id.
/// </summary>
public class PlayerLevelDef : BasedDef
{
	public long LevelUpExp { get; set; }
}
