using UnityEngine;

public class BgRotCam : MonoBehaviour {
	
	public GameObject _goPivot;
	
	// Update is called once per frame
	void Update () {
		// 0.2 degrees per frame, so speed follows frame rate.
		gameObject.transform.RotateAround(_goPivot.transform.position,new Vector3(0,1,0), 0.2f);
	}
}
