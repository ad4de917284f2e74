/*
 * In-game HUD. After a 0.1 s delay it registers itself with the GameplayHandler clone, sends an
 * analytics event naming the current mode, shows the bottom banner and redraws the stored wind.
 * The handler then pushes wind, coin, score and time values through the setters. The pause button,
 * Escape and returning to the app all open the pause pop-up and set Pause on the bow animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayHUD : MonoBehaviour {

	//Variables
	public GameObject _goTimeText1;
	public GameObject _goTimeText2;
	public GameObject _goScoreText;
	public GameObject _goCoinTxt;
	public GameObject _goWindTxt;
	public GameObject _goWindIndicator;

	/// <summary>
	/// Last wind value passed to SetWindText, drawn again once registration is done.
	/// </summary>
	int miWind;

	void Start(){
		gameObject.GetComponent<Canvas> ().worldCamera = GameObject.Find ("HUDCamera").GetComponent<Camera>();
		Invoke ("AccessAfterDelay", 0.1f);
	}

	void AccessAfterDelay(){
		GameObject.Find ("GameplayHandler(Clone)").GetComponent<GameplayHandler> ().SetGameplayHUD (gameObject);
	
		UnityInteractor.Send ( eInteractionType.eGOOGLE_ANALYTICS, string.Empty, "Game Play " + PlayerPrefs.GetInt ("ModeNo"), null);
		UnityInteractor.Send ( eInteractionType.eSHOW_BANNER_BOTTOM_AD,null,null,null);
		SetWindText (miWind);
	}

	//On Button Click
	public void OnBtnClicked (GameObject goButton){
		
		string sName = goButton.name;
		
		if (sName == "PauseBtn"){
			UIHandler.ShowScreen ("PausePopUp");
			GameObject.Find ("BOWP(Clone)").GetComponent<BowAnimationControl>().Pause = true;
		}
	}

	public void SetWindText(int iWind){
		miWind = iWind;
		// Negative wind turns the indicator 180° about Y, and the text shows only the magnitude.
		// So -3 shows "3" with the indicator flipped.
		if (iWind < 0) {
			_goWindIndicator.transform.eulerAngles = new Vector3 (0, 180, 0);
		} else {
			_goWindIndicator.transform.eulerAngles = new Vector3 (0, 0, 0);
		}
		_goWindTxt.GetComponent<Text> ().text = string.Empty + Mathf.Abs (iWind);
	}

	public void SetCoinText(int iCoin){
		_goCoinTxt.GetComponent<Text> ().text = string.Empty + iCoin;
	}

	public void SetScoreText(int iScore){
		_goScoreText.GetComponent<Text> ().text = string.Empty + iScore;
	}

	/// <summary>
	/// Splits whole seconds across two fields. 27.8 gives "2" and "7"; 7.4 gives "7" and a blank
	/// second field. At 100 or more the whole quotient goes in the first field, so 123 gives "12"
	/// and "3".
	/// </summary>
	public void SetTimeText(float fTime){
		string sTime1 = string.Empty;  
		string sTime2 = string.Empty; 

		if (fTime >= 10) {
			sTime1 = string.Empty + (int)fTime / 10;
			sTime2 = string.Empty +(int) fTime % 10;
		} else {
			sTime1 = string.Empty +(int) fTime % 10;
			sTime2 = string.Empty;
		}

		_goTimeText1.GetComponent<Text> ().text = sTime1;
		_goTimeText2.GetComponent<Text> ().text = sTime2;

	}

	void OnApplicationPause(bool val){
		// val is false when the app comes back from being paused, so resuming always lands on the
		// pause pop-up.
		if(val == false){
			UIHandler.ShowScreen ("PausePopUp");
			GameObject.Find ("BOWP(Clone)").GetComponent<BowAnimationControl> ().Pause = true;
		}
	}

	void LateUpdate(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			UIHandler.ShowScreen ("PausePopUp");
			GameObject.Find ("BOWP(Clone)").GetComponent<BowAnimationControl>().Pause = true;
		}
	}
	
}
