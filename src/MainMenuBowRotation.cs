using UnityEngine;

/// <summary>
/// Spins the object 1 degree a frame about Y, so the speed follows the frame rate.
/// </summary>
public class MainMenuBowRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (new Vector3(0,1,0));
	}
}
