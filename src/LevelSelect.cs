/*
 * Level-select screen. On start it resets the environment through GameManager and syncs the sound
 * and music toggles and the coin count. A tenth of a second later it enables the background camera
 * rotation, hides the banner and applies sound again. Mode buttons store ModeNo 1 to 3 and open
 * the main menu. Other buttons toggle the Sound and Music preferences, open the coin shop,
 * instructions, leaderboard or more games, change the environment, or request a rewarded video
 * whose result comes back to OnCallBackFromExternal.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class LevelSelect : MonoBehaviour {

	//Variables
	public GameObject _goCoinTxt;
	public GameObject _goSoundOn;
	public GameObject _goSoundOff;
	public GameObject _goMusicOn;
	public GameObject _goMusicOff;

	/// <summary>
	/// Counts Escape presses on this screen instance. The first press sends an app-quit request and
	/// any later press calls Application.Quit.
	/// </summary>
	int iQuit;

	void Start(){
		gameObject.GetComponent<Canvas> ().worldCamera = GameObject.Find ("HUDCamera").GetComponent<Camera>();

		ResetEnvironment ();
		SetSound ();
		SetCoinText ();
		Invoke ("AccessAfterDelay", 0.1f);
	}

	void AccessAfterDelay(){
		// Expects the main camera's first child to carry a BgRotCam component.
		GameObject goBgCam = Camera.main.transform.GetChild (0).gameObject;
		goBgCam.GetComponent<BgRotCam> ().enabled = true;
		UnityInteractor.Send ( eInteractionType.eHIDE_BANNER_AD,null,null,null);
		SetSound ();
		
	}

		void ResetEnvironment(){
			GameObject.Find ("GameManager").GetComponent<GameManager> ().ResetEnvironment ();
		}
	
		//On Button Click
		public void OnBtnClicked (GameObject goButton){
		
		string sName = goButton.name;
		Debug.Log("===Button Clicked Name == " + sName);

		if (sName == "Mode1Btn"){
			SetSplash ();
			UIHandler.ShowScreen ("MainMenu");
			PlayerPrefs.SetInt("ModeNo",1);
		}else if (sName == "Mode2Btn"){
			SetSplash ();
			UIHandler.ShowScreen ("MainMenu");
			PlayerPrefs.SetInt("ModeNo",2);
		}else if (sName == "Mode3Btn"){
			SetSplash ();
			UIHandler.ShowScreen ("MainMenu");
			PlayerPrefs.SetInt("ModeNo",3);
		}else if (sName == "BackBtn"){
			SetSplash ();
			UIHandler.ShowScreen ("MainMenu");
		}else if (sName == "CoinBtn"){
			SetSplash ();
			// PrevScreen 2 records level select as the coin shop's origin.
			PlayerPrefs.SetInt ("PrevScreen", 2);
			UIHandler.ShowScreen ("CoinPurchase");
		}else if (sName == "SoundOn"){
			PlayerPrefs.SetInt ("Sound",1);
			SetSound ();
		}else if (sName == "SoundOff"){
			PlayerPrefs.SetInt ("Sound",0);
			SetSound ();
		}else if (sName == "MusicOn"){
			PlayerPrefs.SetInt ("Music",1);
			SetSound ();
		}else if (sName == "MusicOff"){
			PlayerPrefs.SetInt ("Music",0);
			SetSound ();
		}else if (sName == "Leaderboard"){
			UnityInteractor.Send ( eInteractionType.eSHOW_SCORE,null,null,null);
		}else if (sName == "MoreGames"){
			UnityInteractor.Send ( eInteractionType.eMORE_GAMES,null,null,null);
		}else if (sName == "TitleBtn"){
			GameObject.Find ("GameManager").GetComponent<GameManager> ().ChangeEnvironment ();
		}else if (sName == "Instruction"){
			// InstructionPrevScreen 1 makes the instructions screen hide Play and return here.
			PlayerPrefs.SetInt ("InstructionPrevScreen",1);
			UIHandler.ShowScreen ("Instruction");
		}else if (sName == "FreeCoinBtn"){
			// OnCallBackFromExternal is passed as the callback that receives the video-ad result
			// string.
			UnityInteractor.Send ( eInteractionType.eSHOW_VIDEO_AD,null,null,OnCallBackFromExternal);
		}
	}



	void SetSplash(){
		GameObject.Find ("GameManager").GetComponent<GameManager> ().SetSplash ();
	}

	void SetSound(){
		// Each pair shows the button for the opposite state, so with Sound 0 the On button is
		// visible. A missing key reads as 0 and so counts as off. Music 0 also pauses the
		// background track, and any other value plays track 0.
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			_goSoundOn.SetActive (true);
			_goSoundOff.SetActive(false);
		} else {
			_goSoundOn.SetActive (false);
			_goSoundOff.SetActive(true);
		}
		if (PlayerPrefs.GetInt ("Music") == 0) {
			SoundHandler.Instance.PauseBackGroundSound ();
			_goMusicOn.SetActive (true);
			_goMusicOff.SetActive(false);
		} else {
			SoundHandler.Instance.PLayBackGroundSound (0);
			_goMusicOn.SetActive (false);
			_goMusicOff.SetActive(true);
		}
	}

	public void SetCoinText(){
		_goCoinTxt.GetComponent<Text> ().text = string.Empty + PlayerPrefs.GetInt ("NoofCoins");
	}

	void OnCallBackFromExternal(string str)
	{
		Debug.Log(str);
		// Expects comma-separated fields with at least three entries. "VideoAd,0,TRUE" adds 500
		// coins and refreshes the text, while a third field of FALSE only logs. Any other first
		// field is ignored.
		string[] arrStr = str.Split (new char[]{ ',' });
		if (arrStr [0] == "VideoAd") {
				if (arrStr [2] == "TRUE") {
					if (arrStr [1] == "0") {
						PlayerPrefs.SetInt ("NoofCoins", PlayerPrefs.GetInt ("NoofCoins") + 500);
						SetCoinText ();
					}
				}			
			if (arrStr [2] == "FALSE") {
				Debug.Log ("NO Ads PoUp");
			}
		}
	}
	void LateUpdate(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (iQuit < 1) {
				// The last argument is a random 0 or 1, because the integer form of Random.Range
				// excludes its upper bound.
				UnityInteractor.Send (eInteractionType.eAPP_QUIT, string.Empty, string.Empty + UnityEngine.Random.Range(0,2), null);
			} else {
				Application.Quit ();
			}
			iQuit++;
		}
	}
}
