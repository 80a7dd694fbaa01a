/*
 * Names the two shop label states, Ball and Bg.
 */
using LitJson;
using System.Reflection.Emit;

public enum ShopLabelState
{
	Ball,
	Bg
}
