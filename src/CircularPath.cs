/*
 * Moves the object around a center given to InitializeObject by rotating its offset about world Z
 * each frame. Nothing moves until that call, and SetMovement pauses or resumes the motion.
 */
using UnityEngine;

public class CircularPath : MonoBehaviour {

	private Transform mtrsCenter;
	
	private float degreesPerSecond;	
	private Vector3 mvOffset;
	
	private bool mbRotate;
	
	public bool _bSpecialBoard;
		
	// Use this for initialization
	void Start () {
		mbRotate = true;
		_bSpecialBoard = false;
	}
	
	public void InitializeObject(GameObject obj, float fRotationSpeed)
	{
		mtrsCenter = obj.transform;
		mvOffset = transform.position - mtrsCenter.position;
		// The speed is negated before use; e.g. 90 at 60 frames per second turns the offset 1.5
		// degrees per frame.
		degreesPerSecond = -fRotationSpeed;
		transform.eulerAngles = new Vector3 (0f,0f,0f);	
	}
	// Update is called once per frame
	void Update () {
	
		if(mtrsCenter != null && mbRotate)
		{
			mvOffset = Quaternion.AngleAxis(degreesPerSecond * Time.deltaTime, Vector3.forward ) * mvOffset;
			transform.position = mtrsCenter.position + mvOffset;						
		}	
	}
	
	public void SetMovement(bool val)
	{
		mbRotate = val;
	}
}
