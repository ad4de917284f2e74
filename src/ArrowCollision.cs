/*
 * Handles an arrow's trigger contact: the trails are removed, and the arrow either sticks or
 * reports back to the bow controller passed to SetBow. Hits on objects tagged "Target" award score
 * that falls with distance from the target's center and is scaled by the bow's multiplier, and
 * near-center hits add bonus time. Score and time go through the TimeHandler on the bow
 * controller, and AfterShoot tells BowAnimationControl that the shot is finished. SetBow must be
 * called before the arrow can collide.
 */
using UnityEngine;

public class ArrowCollision : MonoBehaviour {
	
	public GameObject _goTargetBlast;
	public GameObject _goExtraTime;
	public GameObject _goTrail1;
	public GameObject _goTrail2;
	
	GameObject mgoBowController;
			
	public Material _matBlast;
	public Texture _texRedBlast;
	public Texture _texGoldBlast;
	
	int miBowNo;
	
	public float[] _fScoreMultiplier;
	
	void Start()
	{
		// BowNo indexes _fScoreMultiplier, so it must be below that array's length.
		miBowNo = PlayerPrefs.GetInt ("BowNo");
	}
	public void SetBow(GameObject goBowController)
	{
		mgoBowController = goBowController;
	}

	void OnTriggerEnter(Collider col)
	{
		Destroy (_goTrail1);
		Destroy (_goTrail2);
		
		// Any non-background contact disables this collider so no further triggers fire; the arrow
		// is frozen in place except on circular targets, which are destroyed instead.
		if(col.transform.tag != "TargetBackGround")
		{
			transform.GetComponent<Collider>().enabled = false;
			//Check for specific target
			if(col.name != "CircularTarget(Clone)")
				transform.GetComponent<Rigidbody>().isKinematic = true;
		}
		else
		{
			// A background hit detaches the camera from the arrow, returns control to the bow
			// after one second and removes the arrow shortly after.
			Camera.main.transform.parent = null;
			Destroy(gameObject,1.1f);			
			Invoke("AfterShoot",1.0f);	
			mgoBowController.GetComponent<BowAnimationControl>().HittedOnTarget();
		}
		
		if(col.transform.tag == "Target" )
		{
			Camera.main.transform.parent = null;
			// The target's position becomes a Vector2, so depth is ignored; e.g. the arrow 0.1
			// units from the center is under 0.15 and earns 5 extra seconds.
			float fDistFromCenter = Vector2.Distance(col.gameObject.transform.position, new Vector2(transform.position.x, transform.position.y));
			if(fDistFromCenter < 0.15f)
			{
				SetTimeBonus(5.0f);	
			}
			
			if(col.name == "CircularTarget(Clone)")
			{
				SoundHandler.Instance.PlayPlateBreakSound();
				if(col.gameObject.GetComponent<CircularPath>()._bSpecialBoard)
				{				
					_matBlast.mainTexture = _texGoldBlast;
				}
				else
				{				
					_matBlast.mainTexture = _texRedBlast;
				}
				
				GameObject goBlast = Instantiate(_goTargetBlast,col.transform.position,col.transform.localRotation);
				col.gameObject.transform.parent.gameObject.GetComponent<GenarateCircleShape>().
				RemoveBoard(gameObject, col.gameObject);
				Destroy(goBlast,2.0f);
				Destroy(col.gameObject);	
				Destroy(gameObject,0.5f);
				Invoke("AfterShoot",0.4f);				
				//Send Message To Bow
				mgoBowController.GetComponent<BowAnimationControl>().HittedOnTarget();	
				//Set Score
				AddToScore((int)((2.0f - fDistFromCenter) * 100 * _fScoreMultiplier[miBowNo]));
			}
			else if(col.name == "Bird")
			{
				SoundHandler.Instance.PlayHitSound();
				//Send Message To Bow
				mgoBowController.GetComponent<BowAnimationControl>().HittedOnTarget();
				//Attach to Target gameobject
				transform.parent = col.transform;
				
				AddToScore((int)((1.5f -fDistFromCenter) * 100 * _fScoreMultiplier[miBowNo]));
				
				col.gameObject.GetComponent<Rigidbody>().isKinematic = false;
				Destroy(col.gameObject,3.0f);
			}
			else
			{
				SoundHandler.Instance.PlayHitSound();
				//Send Message To Bow
				mgoBowController.GetComponent<BowAnimationControl>().HittedOnTarget();
				
				// Other targets use a 1.5 base; e.g. distance 0.5 gives 100 points, and distances
				// above 1.5 give a negative award.
				AddToScore((int)((1.5f - fDistFromCenter) * 100 * _fScoreMultiplier[miBowNo]));
				//else only single target
				col.transform.GetComponent<TargetBoard>().HitOnTarget(gameObject.transform.position, transform.gameObject);				
			}
		}	
		
		// Shots released while the crosshair was on a target also report completion after one
		// second, so AfterShoot can be scheduled more than once.
		if(gameObject.GetComponent<Arrow>().TargetHit)
		{
			Invoke("AfterShoot",1.0f);	
		}
	}
	
	void AfterShoot()
	{
		mgoBowController.GetComponent<BowAnimationControl>().BowShootComplete(gameObject);
	}
	
	public void SetTimeBonus(float fTime)
	{	
		SetExtraTimeAnim(fTime);
		// The bonus is added to the remaining time read from TimeHandler.
		float fCurTime = mgoBowController.GetComponent<TimeHandler>().GetGameTime();
		mgoBowController.GetComponent<TimeHandler>().SetGameTime(fCurTime + fTime);
	}
	
	void AddToScore(int iScore)
	{
		mgoBowController.GetComponent<TimeHandler>().AddToScore(iScore);
	}
	
	void SetExtraTimeAnim(float fTime)
	{
		// The text is set on the prefab before copying, so the new copy shows it; e.g. 5.0 becomes
		// "+5".
		_goExtraTime.GetComponent<TextMesh>().text = "+" + (int)fTime;
		Instantiate(_goExtraTime);		
	}
}
