/*
 * When the scene starts, plays a white fuse effect on the assigned ball, adding a FuseEffect
 * component first if the ball has none.
 */
using UnityEngine;

public class FuseController : MonoBehaviour 
{
	public GameObject ball;
	// Use this for initialization
	void Start()
	{
		Fuse(Color.white);
	}

	void Fuse(Color color)
    {
		if (ball.GetComponent<FuseEffect>())
        {
			ball.GetComponent<FuseEffect>().SrartEffect(color);
		}
		else
        {
			ball.AddComponent<FuseEffect>();
			ball.GetComponent<FuseEffect>().SrartEffect(color);
		}
    }
}
