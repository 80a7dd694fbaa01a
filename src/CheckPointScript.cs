using UnityEngine;

/// <summary>
/// isInCheck reports whether any ball is inside this trigger. The first ball to leave clears it,
/// and Stay sets it again while others remain.
/// </summary>
public class CheckPointScript : MonoBehaviour {
	public  bool isInCheck;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	private void OnTriggerEnter(Collider other)
    {
		if (other.tag == "Ball") {
			isInCheck = true;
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
		}
	}
}
