/*
 * Alternates a rest with two-second bursts in which the X and Y scale ease toward a target that
 * flips between 0.5 and 0.38 about once a second. Update keeps the timers and calls the easing and
 * flipping steps only during a burst.
 */
using UnityEngine;

public class ScaleAndStopAnim : MonoBehaviour {
	
	float newScaleY;
	float newScaleX;	
	float newValY;
	float newvalX;
	
	float ratio;
	
	bool mbChange;
	
	bool mbStartAnim;
	
	float ChangeTimer;
	
	float mfTimer;
	
	public float _fDelayStart;
	public float _fStopTimeDelay;
	
	// Use this for initialization
	void Start () {
		newScaleY = 0.5f;
		newScaleX = 0.5f;
		mbChange = true;
		// The first frame's deltaTime is kept as a fixed easing fraction.
		ratio = Time.deltaTime;
		mbStartAnim = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		mfTimer += Time.deltaTime;
		if(mbStartAnim)
		{
			if(mfTimer > 2.0f)
			{
				mbStartAnim = false;
				// Restarting the timer at _fDelayStart minus _fStopTimeDelay makes every later
				// rest last _fStopTimeDelay; e.g. 3 and 1 give a first rest of 3 s and later ones
				// of 1 s.
				mfTimer = _fDelayStart - _fStopTimeDelay;
			}
			ScaleAnimation();
			ChangingScale();
		}
		else
		{		
			if(mfTimer > _fDelayStart)
			{
				mbStartAnim = true;
				mfTimer = 0.0f;
			}
		}
	}
	
	void ScaleAnimation()
	{
		newValY = Mathf.Lerp(transform.localScale.y, newScaleY, ratio * 0.8f);
		newvalX = Mathf.Lerp(transform.localScale.x, newScaleX, ratio * 0.8f);
		
		transform.localScale = new Vector3(newvalX, newValY, transform.localScale.z);		
	}
	
	void ChangingScale()
	{
		if(ChangeTimer > 1.0f)
		{
			if(mbChange)
			{			
				mbChange = false;
				newScaleY = 0.38f;
				newScaleX = 0.38f;
			}
			else
			{			
				mbChange = true;
				newScaleY = 0.5f;
				newScaleX = 0.5f;
			}
			ChangeTimer = 0.0f;
		}
		else
		{
			ChangeTimer += Time.deltaTime;
		}
	}
}
