/*
 * Pause pop-up over gameplay. On start it binds to the HUD camera, shows the coin count, plays the
 * pop-up sound, hides the banner and requests a full-screen ad. Resume and Escape return to the
 * HUD, and Restart also reloads the game. Menu unloads gameplay and goes to level select. Each of
 * these exits unpauses the bow if the clone is still found.
 */
using UnityEngine;
using UnityEngine.UI;

public class PausePopUp : MonoBehaviour {

	public GameObject _goCoinText;

	void Start(){
		gameObject.GetComponent<Canvas> ().worldCamera = GameObject.Find ("HUDCamera").GetComponent<Camera>();
		SetCoinText ();
		SoundHandler.Instance.PlayPopUpSound ();
		UnityInteractor.Send (eInteractionType.eHIDE_BANNER_AD,null,null,null);
		UnityInteractor.Send (eInteractionType.eSHOW_FULL_SCREEN_AD,null,null,null);
	}

	//On Button Click
	public void OnBtnClicked (GameObject goButton){
		
		string sName  =	goButton.name;
		
		// Every exit back to play clears Pause, because the HUD set it to true when it opened this
		// pop-up.
		if (sName == "Resume"){		
			UIHandler.ShowScreen ("GameplayHUD");
			GameObject goBow = GameObject.Find ("BOWP(Clone)");
			if(goBow != null){
				goBow.GetComponent<BowAnimationControl> ().Pause = false;
			}
		}else if (sName == "Restart"){
			UIHandler.ShowScreen ("GameplayHUD");
			GameObject.Find ("GameManager").GetComponent<GameManager> ().ReloadGame ();
			GameObject goBow = GameObject.Find ("BOWP(Clone)");
			if(goBow != null){
				goBow.GetComponent<BowAnimationControl> ().Pause = false;
			}
		}else if (sName == "Menu"){
			UIHandler.ShowScreen ("LevelSelect");
			GameObject.Find ("GameManager").GetComponent<GameManager> ().UnloadGameplayHandler ();
			GameObject goBow = GameObject.Find ("BOWP(Clone)");
			if(goBow != null){
				goBow.GetComponent<BowAnimationControl> ().Pause = false;
			}
			} else if (sName == "CoinBtn"){
				// PrevScreen 4 marks this pop-up as the shop's origin. Unlike the other exits,
				// this one leaves the bow paused.
				PlayerPrefs.SetInt ("PrevScreen", 4);
				UIHandler.ShowScreen ("CoinPurchase");
			}
	}

	public void SetCoinText(){
		_goCoinText.GetComponent<Text> ().text = string.Empty + PlayerPrefs.GetInt ("NoofCoins");
	}

	void LateUpdate(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			UIHandler.ShowScreen ("GameplayHUD");
			GameObject goBow = GameObject.Find ("BOWP(Clone)");
			if(goBow != null){
				goBow.GetComponent<BowAnimationControl> ().Pause = false;
			}
		}
	}
}
