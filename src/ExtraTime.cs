/*
 * Moves the label 5 units up and right over one second while fading it out, then destroys it.
 */
using UnityEngine;

public class ExtraTime : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Vector3 v = transform.position;
		v.y += 5;
		v.x += 5;
		iTween.MoveTo(gameObject,iTween.Hash("x",v.x, "y",v.y, "z",v.z,"time",1.0f,"easetype",iTween.EaseType.linear));	
		iTween.FadeTo(gameObject,iTween.Hash("alpha",0, "easetype", iTween.EaseType.linear));
		Destroy(gameObject,1.0f);
	}
}
