/*
 * Seeds saved preferences on first launch and starts the music if it is enabled. After one second
 * it hides the banner ad and loads the game scene in the background, passing the load progress to
 * a progress bar each frame.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	public GameObject _goLoadingProgress;

	float fProgress;
	AsyncOperation async;

	int iValSet = 4;

	// Use this for initialization
	void Start () {

		Invoke ("LoadGame", 1f);
		if (PlayerPrefs.GetInt ("FirstTime") != 1) {
			PlayerPrefs.SetInt ("RemoveAds", 0);
			PlayerPrefs.SetInt ("FirstTime", 1);
			PlayerPrefs.SetInt ("BowNo", 0);
			PlayerPrefs.SetInt ("BowNoAvailable0", 1);
			PlayerPrefs.SetInt ("ControlNo", 0);
			PlayerPrefs.SetInt ("NoofCoins", 0);
			PlayerPrefs.SetInt ("Sound", 1);
			PlayerPrefs.SetInt ("Music", 1);
			PlayerPrefs.SetInt ("RateCount", 4);
			PlayerPrefs.SetInt("DontShowInstruction", 1);
			PlayerPrefs.SetInt("DailyBonus", 1);
		}

		if (PlayerPrefs.GetInt ("Music") == 1) {
			Camera.main.GetComponent<AudioSource> ().Play ();
		}

	}

	void LoadGame(){
		UnityInteractor.Send (eInteractionType.eHIDE_BANNER_AD);
		async = Application.LoadLevelAsync ("GameScene");
	}

	void Update () {
		// Update does nothing until LoadGame has started the load, because async stays null before
		// then.
		if (async != null) {
			fProgress = async.progress;		
			_goLoadingProgress.GetComponent<ProgressBar> ()._fProgressValue = fProgress;
		}
	}

}
