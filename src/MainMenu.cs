/*
 * Bow selection for the chosen mode. Left and Right cycle miBowNo over bows 0 to 5. SetBow shows a
 * priced Buy button for bows not owned, and saves an owned bow to BowNo at once. SetBowProperty
 * fills two bars and a score-multiplier label, and SetColor tints the bow and arrow materials.
 * Whenever the screen is left, including on destroy, LeavingScreen restores the index, view and
 * colour from the saved BowNo, so a browsed but unbought bow is not kept.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

	//Variables

	public GameObject _goBuyBtn;
	public GameObject _goLocked;
	public GameObject _goBuyCoinText;
	public GameObject _goCoinImg;
	public GameObject _goBow;
	public GameObject _goCoinText;
	public GameObject _goProgress1;
	public GameObject _goProgress2;
	public GameObject _goSpeciality;
	/// <summary>
	/// Bow currently displayed. While browsing it can differ from the saved BowNo.
	/// </summary>
	int miBowNo;
	public Material _matBow;
	public Material _matArrow;
	/// <summary>
	/// Indexed directly by bow number, so it needs at least six entries.
	/// </summary>
	public Color[] _arrBowColor;
	/// <summary>
	/// Indexed by bow number minus one, so bow 1 costs _iArrCoinVal[0]. Bow 0 has no price entry
	/// and needs BowNoAvailable0 set to 1 for SetBow to skip the price lookup.
	/// </summary>
	public int[] _iArrCoinVal;

	/// <summary>
	/// Starting scale and position of the bow, used as return targets by the swap animation.
	/// </summary>
	Vector3 mvInitialSize;
	Vector3 mvInitialPos;

	void Start(){
		gameObject.GetComponent<Canvas> ().worldCamera = GameObject.Find ("HUDCamera").GetComponent<Camera>();

		miBowNo = PlayerPrefs.GetInt ("BowNo");
		SetBow ();
		SetCoinText ();
		Invoke ("AccessAfterDelay", 0.1f);

		mvInitialSize = _goBow.transform.localScale;
		mvInitialPos = _goBow.transform.position;
		// With RemoveAds 1 the banner is hidden at once; AccessAfterDelay hides it again either
		// way.
		if (PlayerPrefs.GetInt ("RemoveAds") == 1) {
			UnityInteractor.Send (eInteractionType.eHIDE_BANNER_AD,null,null,null);
		}

	}

	void AccessAfterDelay(){
		UnityInteractor.Send ( eInteractionType.eHIDE_BANNER_AD,null,null,null);
		miBowNo = PlayerPrefs.GetInt ("BowNo");
		SetBow ();
		UnityInteractor.Send ( eInteractionType.eGOOGLE_ANALYTICS, string.Empty, "Menu Screen", null);

	}

	//On Button Click
	public void OnBtnClicked (GameObject goButton){
		
		string sName = goButton.name;
		Debug.Log("===Button Clicked Name == " + sName);
		
		if (sName == "PlayBtn"){
			SetSplash ();
			LeavingScreen ();
			UIHandler.ShowScreen ("GameplayHUD");
			GameObject.Find ("GameManager").GetComponent<GameManager> ().LoadGameplayHandler (PlayerPrefs.GetInt("ModeNo"));	
		}else if (sName == "BackBtn"){
			SetSplash ();
			LeavingScreen ();
			UIHandler.ShowScreen ("LevelSelect");
		}else if (sName == "LeftBtn"){
			// Wraps around: left from 0 goes to 5, and right from 5 goes to 0.
			miBowNo--;
			if (miBowNo < 0) {
				miBowNo = 5;
			}
			SetBow ();
			SetBowAnimation ();
			// The tint changes at 0.36 s, just after the 0.3 s shrink ends, so the new colour
			// appears as the bow starts to regrow.
			Invoke ("SetColor",0.36f);
		}else if (sName == "RightBtn"){
			miBowNo++;
			if (miBowNo > 5) {
				miBowNo = 0;
			}
			SetBow ();
			SetBowAnimation ();
			Invoke ("SetColor",0.36f);
		}else if (sName == "BuyBtn"){
			// A purchase subtracts the price, marks the bow owned and selects it. With too few
			// coins, e.g. 300 against a price of 500, it opens the coin shop with PrevScreen 1
			// instead. LeavingScreen then re-syncs the view to the saved BowNo.
			if (_iArrCoinVal[miBowNo - 1] <= PlayerPrefs.GetInt ("NoofCoins")) {
				PlayerPrefs.SetInt("NoofCoins", PlayerPrefs.GetInt("NoofCoins") - _iArrCoinVal[miBowNo - 1]);
				PlayerPrefs.SetInt("BowNoAvailable" +  miBowNo, 1);
				PlayerPrefs.SetInt ("BowNo", miBowNo);
				SetCoinText();

			} else {
				PlayerPrefs.SetInt ("PrevScreen", 1);
				UIHandler.ShowScreen ("CoinPurchase");
			}	
			LeavingScreen ();
		}else if (sName == "CoinBtn"){
			SetSplash ();
			LeavingScreen ();
			PlayerPrefs.SetInt ("PrevScreen", 1);
			UIHandler.ShowScreen ("CoinPurchase");
		}
	}

	void SetSplash(){
		GameObject.Find ("GameManager").GetComponent<GameManager> ().SetSplash ();
	}

	void LeavingScreen(){
		miBowNo = PlayerPrefs.GetInt ("BowNo");
		SetBow ();
		SetColor ();
	}

	void SetBowAnimation(){
		// The bow shrinks to zero while moving 10 units left, then after a 0.3 s delay it regrows
		// and moves back. The -10 and +10 on mvInitialPos cancel, so the stored origin ends
		// unchanged.
		iTween.ScaleTo (_goBow, iTween.Hash ("x", 0, "y", 0, "z", 0, "time", 0.3f, "easetype", iTween.EaseType.linear));
		mvInitialPos.x -= 10;
		iTween.MoveTo (_goBow, iTween.Hash ("x", mvInitialPos.x, "y", mvInitialPos.y, "z", mvInitialPos.z, "time", 0.3f, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo (_goBow, iTween.Hash ("x", mvInitialSize.x, "y", mvInitialSize.y, "z", mvInitialSize.z, "time", 0.3f,"delay",0.3f, "easetype", iTween.EaseType.linear));
		mvInitialPos.x += 10;
		iTween.MoveTo (_goBow, iTween.Hash ("x", mvInitialPos.x, "y", mvInitialPos.y, "z", mvInitialPos.z, "time", 0.3f,"delay",0.3f, "easetype", iTween.EaseType.linear));
	}

	void SetBow(){
		if (PlayerPrefs.GetInt ("BowNoAvailable" + miBowNo) == 1) {
			PlayerPrefs.SetInt ("BowNo", miBowNo);
			_goBuyBtn.SetActive (false);
		} else {
			_goBuyCoinText.GetComponent<Text> ().text = string.Empty + _iArrCoinVal [miBowNo - 1];
			_goBuyBtn.SetActive (true);
		}
		SetBowProperty (); 
	}

	void SetBowProperty(){
		Vector3 vScale1 = _goProgress1.transform.localScale;
		Vector3 vScale2 = _goProgress2.transform.localScale;
		string sPerformance = "Score ";

		// Bar widths are set as fractions and then multiplied by 100. Bow 3, for example, gives x
		// scales of 75 and 95 with the label "Score x1.75". An index outside 0 to 5 keeps each
		// bar's current x and multiplies that by 100.
		switch(miBowNo){
		case 0:
			vScale1.x = 0.4f; //40%
			vScale2.x = 0.7f; //70%
			sPerformance += "x1";
			break;
		case 1:
			vScale1.x = 0.5f; //50%
			vScale2.x = 0.8f;//80%
			sPerformance += "x1.25";
			break;
		case 2:
			vScale1.x = 0.6f; //60%
			vScale2.x = 0.8f;//80%
			sPerformance += "x1.5";
			break;
		case 3:
			vScale1.x = 0.75f; //75%
			vScale2.x =0.95f;//95%
			sPerformance += "x1.75";
			break;
		case 4:
			vScale1.x = 0.9f; //90%
			vScale2.x = 1.2f;//120%
			sPerformance += "x2";
			break;
		case 5:
			vScale1.x = 1f; //100%
			vScale2.x = 1.35f;//135%
			sPerformance += "x2.5";
			break;
		}
		vScale1.x *= 100f;
		vScale2.x *= 100f;
		_goProgress1.transform.localScale = vScale1;
		_goProgress2.transform.localScale = vScale2;
		_goSpeciality.GetComponent<Text> ().text = sPerformance;

	}

	void SetColor(){
		_matBow.color = _arrBowColor [miBowNo];
		_matArrow.color = _arrBowColor [miBowNo];
	}

	public void SetCoinText(){
		_goCoinText.GetComponent<Text> ().text = string.Empty + PlayerPrefs.GetInt ("NoofCoins");
	}

	/// <summary>
	/// Runs on destroy too, so the bow and arrow materials are set back to the saved bow's colour.
	/// </summary>
	void OnDestroy(){
		LeavingScreen ();
	}

	void LateUpdate(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			SetSplash ();
			LeavingScreen ();
			UIHandler.ShowScreen ("LevelSelect");
		}
	}
}
