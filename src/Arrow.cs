/*
 * Launches a physics arrow and, on every physics step, pushes it with the wind vector set by the
 * bow and damps its sideways drift. A timer destroys the arrow after three seconds of flight, but
 * the timer only runs while TargetHit is false.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {
	
	public float _fSpeed;
	public Vector3 _vWind;
	
	//Torque Variables	
	Vector3 mvTailOffset = new Vector3 (0f,0f,0f);
	Vector3 vel;
	Vector3 pos;
	Vector3 HeadPos;
	bool mbTargetHit;
	float mfTime;
	
	// Use this for initialization
	void Start () {
		// Start and SetForce both add a velocity change along the arrow's local negative Z, so
		// their effects add up.
		GetComponent<Rigidbody> ().AddForce (-transform.forward * _fSpeed, ForceMode.VelocityChange);
	}
	
	public void SetForce(float fSpeed)
	{
		GetComponent<Rigidbody> ().AddForce (-transform.forward * fSpeed, ForceMode.VelocityChange);
	}
	// Update is called once per frame
	void FixedUpdate () {
		
		// An arrow flagged as TargetHit stops counting time here, so this timer never destroys it.
		if(!mbTargetHit)
			mfTime += Time.deltaTime;
		if(mfTime > 3.0f)
			Destroy(gameObject);
		//wind
		HeadPos = transform.position;		
		GetComponent<Rigidbody>().AddForceAtPosition (_vWind, HeadPos);		
		
		// tail torque:
		pos = transform.position + transform.TransformDirection(mvTailOffset);
		vel = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity);		
		// Zeroing local Z keeps only sideways motion; negating and dividing by 1000 turns it into
		// a small opposing change, e.g. 2 units/s sideways gives -0.002.
		vel.z = 0.0f; // don't do torque for forward
		vel = -vel/1000;
		vel = transform.TransformDirection(vel);						

		GetComponent<Rigidbody>().AddForceAtPosition (vel,pos,ForceMode.VelocityChange);	
	}
	
	
	public bool TargetHit
	{
		get{return mbTargetHit;}
		set{mbTargetHit = value;}
	}
}
