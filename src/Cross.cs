/*
 * Scales X by 4/3 divided by the screen's aspect; e.g. 16:9 gives 0.75.
 */
using UnityEngine;

public class Cross : MonoBehaviour {
	
	Vector3 mvObjScale;	
	// Use this for initialization
	void Start () {
		mvObjScale = transform.localScale;
		float fWHFactor = 4.0f / 3.0f / ((float)Screen.width / Screen.height);
		mvObjScale.x *= fWHFactor;
		transform.localScale = mvObjScale;

	}
}
