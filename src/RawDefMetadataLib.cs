/*
 * Raw shapes that the metadata JSON is mapped onto before conversion to typed definitions.
 * Property names match the JSON keys. Sections typed as plain RawDefBased carry no fields of their
 * own; their values are read later from the attached node.
 */
using System.Collections.Generic;
using Mmo;
using LitJson;

public class RawDefBased
{
	/// <summary>
	/// The item's own JSON node, set after mapping so later steps can read values that typed
	/// mapping would alter, such as nulls inside arrays.
	/// </summary>
	public JsonData __SourceData__;

}

public class RawDefMetadataLib  : RawDefBased
{
	public List<RawDefOption> options { get; set; }

	public List<RawDefMission> missions { get; set; }

	public List<RawDefBall> balls { get; set; }

	public List<RawDefBallSize> ballSizes { get; set; }

	public List<RawDefBased> playerLevels { get; set; }
	public List<RawDefBased> shopItems { get; set; }
	public List<RawDefBased> shopPrices { get; set; }
	public List<RawDefBased> skins { get; set; }
	public List<RawDefStrings> strings { get; set; }

	public List<RawDefBased> turnTable { get; set; }
	public List<RawDefBased> rewardBox { get; set; }
}

public class RawDefOption : RawDefBased
{
	public int id { get; set; }

	public object value { get; set; }
}

public class RawDefBall : RawDefBased
{
	public int id { get; set; }

	public object value { get; set; }
	public object displayValue { get; set; }
	public object rewardExp { get; set; }
	public object rewardScore { get; set; }

	public object meshImg { get; set; }
	public object meshColor { get; set; }
}

public class RawDefMission : RawDefBased
{
	public int id { get; set; }

	public object goalBallId { get; set; }
	public object lowBallId { get; set; }
}

public class RawDefBallSize : RawDefBased
{
	public int id { get; set; }

	public object sizeRatio { get; set; }
}

public class RawDefStrings : RawDefBased
{
    public string code { get; set; }
    public string zhcnValue { get; set; }
    public string enValue { get; set; }
}
