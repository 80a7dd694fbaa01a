// 转盘转动价格数据
public class TurnTableDef: BasedDef
{
	// 类型 金币 皮肤 宝箱
	public int Type { get; set; }
	// 数量
	public double Number { get; set; }
	// 权重
	public int Weight { get; set; }

	/// <summary>
	/// Image name shown on the wheel segment.
	/// </summary>
	public string ShowImg { get; set; }
}
