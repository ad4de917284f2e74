/*
 * Pulses the X and Y scale between mvInitialSize and 0.1 above it; dividing Time.time by 10 makes
 * each rise or fall take one second, and Z is kept.
 */
using UnityEngine;

public class ButtonBeat : MonoBehaviour {

	public Vector3 mvInitialSize;
	// Use this for initialization
	void Start () {
		transform.localScale = new Vector3(Mathf.PingPong(Time.time / 10.0f, 0.1f) + mvInitialSize.x, 
                                      		Mathf.PingPong(Time.time / 10.0f, 0.1f) + mvInitialSize.y, transform.localScale.z);
	}
	
	// Update is called once per frame
	void Update () {
		transform.localScale = new Vector3(Mathf.PingPong(Time.time / 10.0f, 0.1f) + mvInitialSize.x, 
                                      		Mathf.PingPong(Time.time / 10.0f, 0.1f) + mvInitialSize.y, transform.localScale.z);
	}
}
