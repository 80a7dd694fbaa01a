using UnityEngine;

/// <summary>
/// The buff codes stored in Ball.buffType. Non-zero values index buffBallSkins at value - 1.
/// </summary>
public class BuffTypeEnum {
	/// <summary>
	/// 无buff
	/// </summary>
	public static int noBuff = 0;
	/// <summary>
	/// 重力
	/// </summary>
	public static int weightBuffType = 1;
	/// <summary>
	/// 随机
	/// </summary>
	public static int randomBuffType = 2; 


}
