/*
 * Holds tag and name strings as constants; CanvasBg and CanvasUI match the strings other scripts
 * pass to FindGameObjectWithTag, and ScriptsController matches a name passed to GameObject.Find.
 */
using UnityEngine;

public class Tags : MonoBehaviour
{
	public const string Untagged = "Untagged";
	public const string ScriptsController = "ScriptsController";
	public const string GameSpart = "GameSpart";
	public const string MainCamera = "MainCamera";
	public const string GameCamera = "GameCamera";
	public const string CanvasGame = "CanvasGame";
	public const string CanvasUI = "CanvasUI";
	public const string CanvasBg = "CanvasBg";
	public const string UnderLeft = "UnderLeft";
	public const string UnderRight = "UnderRight";
	public const string CheckLayer = "CheckLayer";
}
