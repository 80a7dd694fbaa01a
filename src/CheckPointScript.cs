using UnityEngine;

/// <summary>
/// isInCheck reports whether any ball is inside this trigger. The first ball to leave clears it,
/// and Stay sets it again while others remain.
/// </summary>
public class CheckPointScript : MonoBehaviour {
	public  bool isInCheck;
	// The ball last reported inside; a destroyed ball sends no OnTriggerExit.
	private Collider ball;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (!ball) {
			isInCheck = false;
		}
	}
	private void OnTriggerEnter(Collider other)
    {
		if (other.tag == "Ball") {
			isInCheck = true;
			ball = other;
		}
	}
	private void OnTriggerExit(Collider other)
    {
		if (other.tag == "Ball") {
			isInCheck = false;
		}
	}
	private void OnTriggerStay(Collider other)
    {
		if (other.tag == "Ball") {
			isInCheck = true;
			ball = other;
		}
	}
}
