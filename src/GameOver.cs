/*
 * Game-over screen. On start it binds its canvas to the HUD camera, shows the run's score and coin
 * total, submits the score, raises the per-mode best and plays the pop-up sound. A tenth of a
 * second later it counts the visit toward a rate prompt and requests an ad. Buttons and Escape
 * lead to a new game, to level select or to the coin shop, and they resume the bow animation when
 * the bow clone is found. Score, best and coins are kept in PlayerPrefs, keyed by ModeNo where
 * they are per mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{

	//Variables
	bool mbAcceptClick;
	public GameObject _goScoreText;
	public GameObject _goCoinText;
	public GameObject _goHighScore;


	void Start(){
		gameObject.GetComponent<Canvas> ().worldCamera = GameObject.Find ("HUDCamera").GetComponent<Camera>();
		SetScoreText ();
		SetCoinText ();
		SoundHandler.Instance.PlayPopUpSound ();

		// Runs AccessAfterDelay 0.1 s after Start rather than inside it.
		Invoke("AccessAfterDelay",0.1f);
	}

	void AccessAfterDelay(){
		// RateCount goes up on each visit. On reaching 5 it drops back to 1 and the rate popup
		// replaces the ad. From a missing key (0), visits 1 to 4 get ads and visit 5 gets the
		// prompt. After that, every fourth visit gets the prompt: values 2, 3 and 4 give ads and 5
		// gives the prompt.
		PlayerPrefs.SetInt ("RateCount", PlayerPrefs.GetInt ("RateCount") + 1);
		if(PlayerPrefs.GetInt("RateCount") == 5){
			PlayerPrefs.SetInt ("RateCount", 1);
			UnityInteractor.Send ( eInteractionType.eSHOW_RATE_POPUP,null,null,null);
		}else{
			UnityInteractor.Send ( eInteractionType.eSHOW_FULL_SCREEN_AD,null,null,null);
		}
		// The banner is hidden whichever branch ran.
		UnityInteractor.Send ( eInteractionType.eHIDE_BANNER_AD,null,null,null);
		
	}
		//On Button Click
		public void OnBtnClicked (GameObject goButton){

			string sName  =	goButton.name;

			// Restart reloads the game before unpausing the bow. The null check skips unpausing
			// when no BOWP(Clone) object is found.
			if (sName == "Restart"){		
				SetSplash ();
				UIHandler.ShowScreen ("GameplayHUD");
				GameObject.Find ("GameManager").GetComponent<GameManager> ().ReloadGame ();
				GameObject goBow = GameObject.Find ("BOWP(Clone)");
				if(goBow != null){
					goBow.GetComponent<BowAnimationControl> ().Pause = false;
				}
			}else if (sName == "Menu"){
				SetSplash ();
				UIHandler.ShowScreen ("LevelSelect");
				GameObject.Find ("GameManager").GetComponent<GameManager> ().UnloadGameplayHandler ();
				GameObject goBow = GameObject.Find ("BOWP(Clone)");
				if(goBow != null){
					goBow.GetComponent<BowAnimationControl> ().Pause = false;
				}
			} else if (sName == "CoinBtn"){
				SetSplash ();
				// PrevScreen 3 records this screen as the coin shop's origin; the other screens
				// use 1, 2 and 4.
				PlayerPrefs.SetInt ("PrevScreen", 3);
				UIHandler.ShowScreen ("CoinPurchase");
			}
		}

	void SetSplash(){
		GameObject.Find ("GameManager").GetComponent<GameManager> ().SetSplash ();
	}

	public void SetCoinText(){
		_goCoinText.GetComponent<Text> ().text = string.Empty + PlayerPrefs.GetInt ("NoofCoins");
	}

	public void SetScoreText(){
		//Pass Score to submit
		int iScore = GameObject.Find ("BOWP(Clone)").GetComponent<TimeHandler> ().GetScore ();
		UnityInteractor.Send ( eInteractionType.eSUBMIT_SCORE, string.Empty + PlayerPrefs.GetInt ("ModeNo"),string.Empty + iScore,null);
		_goScoreText.GetComponent<Text> ().text = "Your Score \n" + iScore;
		// The best score is stored per mode under HighScore plus ModeNo, e.g. HighScore2 for mode
		// 2. It is only ever raised, never lowered.
		if (PlayerPrefs.GetInt ("HighScore" + PlayerPrefs.GetInt ("ModeNo")) < iScore) {
			PlayerPrefs.SetInt ("HighScore" + PlayerPrefs.GetInt ("ModeNo"), iScore);
		}
		_goHighScore.GetComponent<Text> ().text = "Best: " + PlayerPrefs.GetInt ("HighScore" + PlayerPrefs.GetInt ("ModeNo"));
	}

	void LateUpdate(){
		// Escape does what the Restart button does, not what Menu does.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			SetSplash ();
			UIHandler.ShowScreen ("GameplayHUD");
			GameObject.Find ("GameManager").GetComponent<GameManager> ().ReloadGame ();
			GameObject goBow = GameObject.Find ("BOWP(Clone)");
			if(goBow != null){
				goBow.GetComponent<BowAnimationControl> ().Pause = false;
			}
		}
	}
}
