/*
 * Moves the bow through a cycle of stages. A touch below the top fifth of the screen draws an
 * arrow (eBowEmpty to eBowReadyToShoot), dragging or tilting aims, and release fires a physics
 * arrow (eBowShooted). While aiming, a ray from the target finder places the crosshair and decides
 * whether the camera will follow the arrow. After a release, either ResetBow runs a second later
 * or, for shots aimed at a target, ArrowCollision calls BowShootComplete. ResetBow restores the
 * bow and camera poses recorded in Start, rerolls the wind, resumes target movement and finishes
 * any pending game over.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
public class BowAnimationControl : MonoBehaviour {
	
	public AnimationClip _aniPull;
	public AnimationClip _aniShoot;
				
	public GameObject _goCrossMark;
	public GameObject _goJoyStick;
	public GameObject _goJoyStickBtn;
	public GameObject _goBgCam;
	public GameObject _goDummyArrow;
	public GameObject _goTagetFinder;
	public GameObject _goShootingArrow;
	
	public float _fSpeed = 1.0f;
	public float _fBowControlSpeed = 1.0f;
	
	public bool mbPause;
	
	GameObject mgoCrossMark;
		
	public BowStage meBowStage;
	
	/// <summary>
	/// Poses recorded in Start that ResetBow and ResetMainCamera restore.
	/// </summary>
	Vector3 mvCamInitialPos,mvCamInitialRotation,mvInitialCamArrowDiff;
	Vector3 mvInitialBowPos,mvInitialBowRotation;
	
	GameObject mgoCurrentArrow;
	
	/// <summary>
	/// mbShootingTarget is refreshed from the crosshair ray each frame while aiming; mbGameOver
	/// stays set until a reset finds time left.
	/// </summary>
	bool mbTouch,mbShootingTarget,mbGameOver;
	/// <summary>
	/// SetBowOnContinue clears this for half a second, and no arrow can be released during that
	/// time.
	/// </summary>
	bool mbContinueOnExtraTime;
	
	/// <summary>
	/// Joystick control stores the screen position where the touch began; tilt control stores the
	/// device acceleration at that moment.
	/// </summary>
	Vector3 mvTouchPrevPos;
	
	/// <summary>
	/// ModeNo selects which board Pause updates: 1 the TargetBoard, 2 the CircularTargetBoard.
	/// </summary>
	int miMode;
	int miBowNo;
	int miControlNo;//0-Joystick/Touhpad,1-Pan
	GameObject mgoJoyStick;
	GameObject mgoJoyStickBtn;
	
	public Camera HUDCam;
	// Use this for initialization
	void Start () {
		mbContinueOnExtraTime = true;
		Input.multiTouchEnabled = false;
		// The background camera is taken to be the main camera's first child; its own rotation is
		// turned off and it is aligned with the main camera.
		_goBgCam = Camera.main.transform.GetChild (0).gameObject;
		_goBgCam.GetComponent<BgRotCam>().enabled = false;
		_goBgCam.transform.localEulerAngles = Vector3.zero;
		_goBgCam.transform.localPosition = Vector3.zero;
		
		miControlNo = PlayerPrefs.GetInt ("ControlNo");
		miBowNo = PlayerPrefs.GetInt ("BowNo");
		miMode = PlayerPrefs.GetInt ("ModeNo");
		
		mbPause = false;
		mbTouch = false;		
		mvCamInitialRotation = Camera.main.transform.eulerAngles;
		mvCamInitialPos = Camera.main.transform.position;
		
		mvInitialBowPos = transform.position;
		mvInitialBowRotation = transform.eulerAngles;
		
		_goDummyArrow.GetComponent<Renderer>().enabled = false;
		meBowStage = BowStage.eBowEmpty;
		mgoCrossMark = Instantiate (_goCrossMark);
		
		// ResetBow relies on the poses recorded above, and it also schedules the first wind roll.
		ResetBow ();
		
		SetBowProperty ();
		
		// The flag is set on the first run; the instruction screen and pause follow only when
		// DontShowInstruction is 1.
		if(PlayerPrefs.GetInt ("Instruction") == 0)
		{
			PlayerPrefs.SetInt ("Instruction",1);
			if(PlayerPrefs.GetInt ("DontShowInstruction") == 1)
			{				
				PlayerPrefs.SetInt("InstructionPrevScreen",2);
				UIHandler.ShowScreen("Instruction");
				Pause = true;
			}
		}
	}
	
	void SetBowProperty()
	{
		// Higher bow numbers steer more slowly and get a weaker downward wind, with none for bow
		// 5; other numbers keep the inspector values. The wind is written to the arrow prefab, so
		// every later arrow inherits it.
		switch(miBowNo)
		{
		case 0:
			_fBowControlSpeed = 3.0f;
			_goShootingArrow.GetComponent<Arrow>()._vWind = new Vector3(0,-0.010f,0);
			break;
		case 1:
			_fBowControlSpeed = 2.8f;
			_goShootingArrow.GetComponent<Arrow>()._vWind = new Vector3(0,-0.008f,0);
			break;		
		case 2:
			_fBowControlSpeed = 2.5f;
			_goShootingArrow.GetComponent<Arrow>()._vWind = new Vector3(0,-0.006f,0);
			break;		
		case 3:
			_fBowControlSpeed = 2.1f;
			_goShootingArrow.GetComponent<Arrow>()._vWind = new Vector3(0,-0.004f,0);
			break;
		case 4:
			_fBowControlSpeed = 1.8f;
			_goShootingArrow.GetComponent<Arrow>()._vWind = new Vector3(0,-0.002f,0);
			break;
		case 5:
			_fBowControlSpeed = 1.5f;
			_goShootingArrow.GetComponent<Arrow>()._vWind = new Vector3(0,0,0);
			break;
		}
	}
	void SetWind()
	{
		// The integer overload excludes the maximum, giving -5 to 5; e.g. 3 with control speed 3.0
		// becomes 3 * -0.001 * 3 = -0.009 on X.
		float fRandWind = Random.Range(-5,6);
		gameObject.GetComponent<TimeHandler>().SetWindTxt((int)fRandWind);
		fRandWind *= -0.001f * _fBowControlSpeed;
		Vector3 vWind = _goShootingArrow.GetComponent<Arrow>()._vWind;
		// Only X is replaced, so the downward Y set by SetBowProperty stays.
		vWind.x = fRandWind;
		_goShootingArrow.GetComponent<Arrow>()._vWind = vWind;
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if(mbPause) { return;}
		
		SetCrossMark();
		
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				
				// Touches that begin in the top fifth of the screen are ignored.
				if(Input.mousePosition.y < (Screen.height - Screen.height / 5))
				{
					
					if(meBowStage == BowStage.eBowEmpty)
					{
					
						meBowStage = BowStage.eBowReadyToShoot;
						ArrowPullAnimation();
					}
					
					// This check follows the one above without an else, so the touch that draws
					// the bow also sets up steering in the same frame.
					if(meBowStage == BowStage.eBowReadyToShoot)
					{
						
						if(miControlNo == 0)
						{
							// A leftover joystick is removed before a new base and knob are placed
							// under the finger.
							if(mgoJoyStick != null)
							{
								Destroy(mgoJoyStick);
								Destroy(mgoJoyStickBtn);
							}
							
							mvTouchPrevPos = Input.GetTouch(0).position;
							mgoJoyStick = Instantiate(_goJoyStick);
							//Convert To World point
							Vector3 v = HUDCam.ScreenToWorldPoint(mvTouchPrevPos);
							v.z = mgoJoyStick.transform.position.z;
							mgoJoyStick.transform.position = v;
							mgoJoyStickBtn = Instantiate(_goJoyStickBtn);
							mgoJoyStickBtn.transform.position = v;
						}
						else if(miControlNo == 1)
						{
							mvTouchPrevPos = Input.acceleration;
						}
						
						mbTouch = true;
					}			
					
				}			
			}
			else if(Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
			{				
				// A release while the pull animation is still playing, or during the continue
				// lockout, leaves the bow drawn and steering still active.
				if(!GetComponent<Animation>().isPlaying && meBowStage == BowStage.eBowReadyToShoot 
					&& mbContinueOnExtraTime)
				{
					Destroy(mgoJoyStick);
					Destroy(mgoJoyStickBtn);
					mbTouch = false;
					ArrowShootAnimation();					
				}
			}		
		
			if(mbTouch)
			{
				if(miControlNo == 0)
				{
					BowMovement(Input.GetTouch(0).position);
					Vector3 v = HUDCam.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y,0.1f));
					v.z = mgoJoyStick.transform.position.z;
					
					// Once the finger is more than 1.2 units from the base, the knob is pulled in
					// to 1 unit along that direction; between 1 and 1.2 it follows the finger.
					if(Vector3.Distance(mgoJoyStick.transform.position, v) > 1.2f)
					{
						Vector3 vDiffNorm = Vector3.Normalize(mgoJoyStick.transform.position - v);
						v.x = mgoJoyStick.transform.position.x  - vDiffNorm.x * 1.0f;
						v.y = mgoJoyStick.transform.position.y  - vDiffNorm.y * 1.0f;				
					}					
					
					mgoJoyStickBtn.transform.position = v;
				}
				else if(miControlNo == 1)
				{
					// This is the tilt change since the touch began, not since the last frame.
					BowMovementAccel(mvTouchPrevPos - Input.acceleration);
				}
			
			}
		}
	}

	void BowMovement(Vector3 vTouchPos)
	{
		// The offset is measured from where the touch began, so holding the finger still
		// off-center keeps turning the bow; e.g. 50 pixels right adds 5 degrees of yaw each frame.
		Vector3 vMove = vTouchPos - mvTouchPrevPos;
		Vector3 vCurEuler = transform.eulerAngles;
		
		vCurEuler.y += vMove.x / 10.0f;		
		vCurEuler.x += vMove.y / 10.0f;		
		
		// Pitch is kept between 320 and 360 or between 0 and 30 degrees, i.e. from -40 to +30.
		if(vCurEuler.x > 180)
		{
			if(vCurEuler.x < 320)
				vCurEuler.x = 320;
		}
		else if(vCurEuler.x < 180 && vCurEuler.x > 30 )
			vCurEuler.x = 30;
		
		// Slerp moves part of the way each frame; e.g. speed 3.0 at 0.016 s per frame covers about
		// 5%.
		transform.eulerAngles = Vector3.Slerp(transform.eulerAngles,vCurEuler,_fBowControlSpeed*Time.deltaTime);
	}
	
	void BowMovementAccel(Vector3 vTiltChange)
	{
		Vector3 vCurEuler = transform.eulerAngles;
		
		vCurEuler.y += vTiltChange.x * 10.0f;		
		
		// Tilt control applies no pitch limit.
		vCurEuler.x += vTiltChange.y * 10.0f;				
		
		transform.eulerAngles = Vector3.Slerp(transform.eulerAngles,vCurEuler,_fBowControlSpeed * Time.deltaTime);
	}
	
	void ArrowPullAnimation()
	{
		SoundHandler.Instance.PlayPullSound();
		_goBgCam.GetComponent<MotionBlur>().enabled = false;
		if(!gameObject.GetComponent<Animation>().isPlaying)
		{
			mgoCrossMark.GetComponent<GUITexture>().enabled = true;
			// The pull plays at ten times speed, and a release only fires once it has finished.
			GetComponent<Animation>()[_aniPull.name].speed = 10.0f;
			GetComponent<Animation>().Play(_aniPull.name);		 			
			_goDummyArrow.GetComponent<Renderer>().enabled = true;
			
		}
	}
	
	void ArrowShootAnimation()
	{
		
		if(!GetComponent<Animation>().isPlaying)
		{
			SoundHandler.Instance.PlayReleaseSound();
			_goBgCam.GetComponent<MotionBlur>().enabled = true;
			SetTargetMovement(false);
			_goDummyArrow.GetComponent<Renderer>().enabled = false;
			meBowStage = BowStage.eBowShooted;
			GetComponent<Animation>().Play(_aniShoot.name);		 			
			// The arrow starts where the dummy arrow was shown and takes the bow's rotation.
			GameObject goShootArrow = Instantiate(_goShootingArrow,_goDummyArrow.transform.position,transform.rotation);
			goShootArrow.GetComponent<Rigidbody>().velocity = transform.TransformDirection (new Vector3 (0f,0f,_fSpeed));
			goShootArrow.GetComponent<Arrow>().SetForce(_fSpeed);
			mgoCurrentArrow = goShootArrow;
			// SetBow is called in the same frame as the spawn, before the arrow can collide,
			// because all of ArrowCollision's reporting goes through it.
			mgoCurrentArrow.GetComponent<ArrowCollision>().SetBow(gameObject);
			mvInitialCamArrowDiff = mvCamInitialPos - mgoCurrentArrow.transform.position;
			
			mgoCrossMark.GetComponent<GUITexture>().enabled = false;
			
			// For a target shot the camera rides the arrow after 0.05 s and ArrowCollision ends
			// the shot; otherwise the bow resets after one second whatever the arrow hits.
			if(mbShootingTarget)
			{
				mgoCurrentArrow.GetComponent<Arrow>().TargetHit = true;
				Invoke ("AttachCam",0.05f);
			}
			else
			{
				mgoCurrentArrow.GetComponent<Arrow>().TargetHit = false;
				Invoke ("ResetBow",1.0f);
			}
			
			
		}
	}
	
	//Set Target Board Movement
	void SetTargetMovement(bool val)
	{
		// The circular board is looked up first; when neither board exists, nothing happens.
		GameObject gCircularTargetBoard = GameObject.Find("CircularTargetBoard(Clone)");
		
		if(gCircularTargetBoard != null)
		{
			gCircularTargetBoard.GetComponent<GenarateCircleShape>().SetMovement(val);
		}
		else
		{
			GameObject gTargetBoard = GameObject.Find("TargetBoard(Clone)");			
			if(gTargetBoard != null)
			{
				gTargetBoard.GetComponent<TargetBoard>().SetStopOnShoot(val);
			}
		}				
	}
	
	void AttachCam()
	{
		Camera.main.transform.parent = mgoCurrentArrow.transform;
	}
	
	void SetCrossMark()
	{
		if(meBowStage == BowStage.eBowReadyToShoot)
		{
			RaycastHit hit;
			// The ray points along the finder's local negative Z, the same direction arrows
			// travel, and reaches 50 units.
			var forward = _goTagetFinder.transform.TransformDirection(-Vector3.forward);
			if(Physics.Raycast(_goTagetFinder.transform.position, forward, out hit, 50.0f))
			{
				Debug.DrawLine(_goTagetFinder.transform.position,hit.point);
				// Dividing the pixel position by the screen size gives 0 to 1 coordinates for the
				// GUITexture crosshair; e.g. 960 on a 1920-pixel-wide screen gives 0.5.
				Vector3 world = Camera.main.WorldToScreenPoint(hit.point);
				world.x /= Screen.width;
				world.y /= Screen.height;
				world.z = 0;
				mgoCrossMark.transform.position = world;	
				if(hit.transform.tag == "Target" || hit.transform.tag == "TargetBackGround")
				{
					mbShootingTarget = true;
				}
				else
				{
					mbShootingTarget = false;
				}
			}
			else
			{
				mbShootingTarget = false;
			}
		}
		else if(mbShootingTarget && meBowStage == BowStage.eBowShooted)
		{
			// After a target shot the camera circles the arrow by 0.3 degrees per frame around
			// world Y.
			Camera.main.transform.RotateAround(mgoCurrentArrow.transform.position,new Vector3(0,1,0), 0.3f);
		}
	}
	
	public void HittedOnTarget()
	{
		_goBgCam.GetComponent<MotionBlur>().enabled = false;
	}

	//Set timeControl
	public void SetBowOnContinue()
	{
		mbContinueOnExtraTime = false;
		Invoke ("SetContinueOnExtra",0.5f);
	}
	void SetContinueOnExtra()
	{
		mbContinueOnExtraTime = true;
	}
	
	public void BowShootComplete(GameObject arrowFired)
	{
		// The reset is skipped when the bow is already empty, e.g. after the one-second ResetBow
		// of a shot not aimed at a target.
		if(meBowStage != BowStage.eBowEmpty)
		{
			_goBgCam.GetComponent<MotionBlur>().enabled = false;
			ResetBow();
		}
		Destroy(arrowFired);
		SetTargetMovement(true);
	
	}
	
	void ResetBow()
	{
		// The wind is rerolled half a second after each reset.
		Invoke ("SetWind",0.5f);
		SetTargetMovement(true);
		meBowStage = BowStage.eBowEmpty;
		// The camera is detached so that world pose can be set directly, then reparented so it
		// follows the bow while aiming.
		Camera.main.transform.parent = null;
		Camera.main.transform.position = mvCamInitialPos;
		Camera.main.transform.eulerAngles = mvCamInitialRotation;
		transform.position = mvInitialBowPos;
		transform.eulerAngles = mvInitialBowRotation;
		Camera.main.transform.parent = transform;
		
		// A game over that came during a shot is settled here: with no time left the continue
		// screen appears, otherwise the flag clears.
		if(mbGameOver)
		{
			if(gameObject.GetComponent<TimeHandler>().GetGameTime() <= 0.0f)
			{
				OnGameOver();				
			}
			else
			{
				mbGameOver = false;
			}
		}
	}
	
	public void ResetMainCamera()
	{
		Camera.main.transform.parent = null;
		Camera.main.transform.position = mvCamInitialPos;
		Camera.main.transform.eulerAngles = mvCamInitialRotation;
	}
	
	/// <summary>
	/// Removes the objects this component spawned.
	/// </summary>
	void OnDestroy()
	{	
		if(_goBgCam != null)
		_goBgCam.GetComponent<MotionBlur>().enabled = false;
		if(mgoCrossMark != null)
		{
			Destroy(mgoCrossMark);
			mgoCrossMark = null;
		}
		if(mgoCurrentArrow != null)
		{
			Destroy(mgoCurrentArrow);
			mgoCurrentArrow = null;
		}		
		if(mgoJoyStick != null)
		{
			Destroy(mgoJoyStick);
			Destroy(mgoJoyStickBtn);
		}
	}

	//-------------------For GamePausing---------------------
	public void OnGameOver()
	{
		mbGameOver = true;
		// During a flight only the flag is set, and ResetBow finishes the game over later.
		if(meBowStage == BowStage.eBowEmpty || meBowStage == BowStage.eBowReadyToShoot)
		{
			Pause = true;						
			UIHandler.ShowScreen("DoUWantToContinue");
		}
	}
	public bool Pause
	{
		get{return mbPause;}
		set{
			mbPause = value;
			// Mode 1 pauses the TargetBoard; mode 2 stops or resumes the circular board's
			// rotation.
			if(miMode == 1)
			{
				GameObject.Find("TargetBoard(Clone)").GetComponent<TargetBoard>().SetPause(mbPause);
			}
			else if(miMode == 2)
			{
				GameObject gCircularTargetBoard = GameObject.Find("CircularTargetBoard(Clone)");
				if(gCircularTargetBoard != null)
				{
					gCircularTargetBoard.GetComponent<GenarateCircleShape>().SetMovement(!mbPause);
				}
			}
		}
	}
}
