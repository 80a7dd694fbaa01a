/*
 * Holds constant object names; Ball_Gem_0 matches the gem child that other scripts look up by
 * name.
 */
using UnityEngine;

public class FindName : MonoBehaviour
{
	public const string GameBallsMesh = "Ball_Gem_0";
	public const string TargetBallsMesh = "Ball_CorrectUvs_0";
	public const string BallLine = "BallLine";
}
