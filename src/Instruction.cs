/*
 * Instructions screen whose buttons depend on where it was opened from, as stored in
 * InstructionPrevScreen: 1 hides Play and 2 hides Back. Back, Play and Escape all return to that
 * origin. For 1 that is level select; for 2 it is the gameplay HUD with the bow unpaused. A tick
 * toggles the DontShowInstruction preference, and the banner ad is hidden on start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Instruction : MonoBehaviour {

	public GameObject _goBackBtn;
	public GameObject _goPlayBtn;
	public GameObject _goDontShowTick;

	void Start(){
		gameObject.GetComponent<Canvas> ().worldCamera = GameObject.Find ("HUDCamera").GetComponent<Camera>();
		// Any other value hides neither button, and Back, Play and Escape then do nothing.
		if (PlayerPrefs.GetInt ("InstructionPrevScreen") == 1) {
			_goPlayBtn.SetActive (false);
		} else if (PlayerPrefs.GetInt ("InstructionPrevScreen") == 2) {
			_goBackBtn.SetActive (false);
		}
		SetDontShow ();

		UnityInteractor.Send ( eInteractionType.eHIDE_BANNER_AD,null,null,null);
	}

	//On Button Click
	public void OnBtnClicked (GameObject goButton){

		string sName  =	goButton.name;

		// Back and Play behave the same; they differ only in when each is visible.
		if (sName == "Back") {
			if (PlayerPrefs.GetInt ("InstructionPrevScreen") == 1) {
				UIHandler.ShowScreen ("LevelSelect");
			}
			if (PlayerPrefs.GetInt ("InstructionPrevScreen") == 2) {
				UIHandler.ShowScreen ("GameplayHUD");
				GameObject goBow = GameObject.Find ("BOWP(Clone)");
				if(goBow != null){
					goBow.GetComponent<BowAnimationControl> ().Pause = false;
				}			}
		}else if (sName == "Play"){
			if (PlayerPrefs.GetInt ("InstructionPrevScreen") == 1) {
				UIHandler.ShowScreen ("LevelSelect");
			}
			if (PlayerPrefs.GetInt ("InstructionPrevScreen") == 2) {
				UIHandler.ShowScreen ("GameplayHUD");
				GameObject goBow = GameObject.Find ("BOWP(Clone)");
				if(goBow != null){
					goBow.GetComponent<BowAnimationControl> ().Pause = false;
				}
			}
		}else if (sName == "DontShow"){
			// Flips the flag between 0 and 1. A missing key reads as 0, so the first click sets it
			// to 1.
			if (PlayerPrefs.GetInt ("DontShowInstruction") == 1) {
				PlayerPrefs.SetInt ("DontShowInstruction", 0);
			} else {
				PlayerPrefs.SetInt ("DontShowInstruction", 1);
			}
			SetDontShow ();
		}
	}

	void SetDontShow(){
		// The tick shows the inverse of the stored flag: 1 hides it, while 0 or a missing key
		// shows it.
		if (PlayerPrefs.GetInt ("DontShowInstruction") ==1) {
			_goDontShowTick.SetActive (false);
		} else {
			_goDontShowTick.SetActive (true);
		}
	}

	void LateUpdate(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (PlayerPrefs.GetInt ("InstructionPrevScreen") == 1) {
				UIHandler.ShowScreen ("LevelSelect");
			}
			if (PlayerPrefs.GetInt ("InstructionPrevScreen") == 2) {
				UIHandler.ShowScreen ("GameplayHUD");
				GameObject goBow = GameObject.Find ("BOWP(Clone)");
				if(goBow != null){
					goBow.GetComponent<BowAnimationControl> ().Pause = false;
				}
			}
		}
	}

}
