/*
 * Scatters a fragment on start with a half texture offset, a random z rotation, a random flat
 * scale from 0.4 to 1, and a random integer x and y velocity.
 */
using UnityEngine;

public class TargetBlast : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
        transform.GetComponent<Renderer>().material.mainTextureOffset=new Vector2(0.5f,0.5f);
        transform.eulerAngles = new Vector3(0, 0, Random.Range(0, 360));
        transform.localScale = new Vector3(Random.Range(0.4f, 1.0f), Random.Range(0.4f, 1.0f), 0.01f);
        transform.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range( -5, 6), Random.Range(-10, 10), 0);

    }
}
