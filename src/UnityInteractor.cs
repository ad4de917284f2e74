/*
 * Routes requests to the Android side, drops ad requests once ads are removed, and allows at most
 * one full-screen ad per time gap. Replies go to the last registered callback.
 */
using UnityEngine;

public class UnityInteractor : MonoBehaviour {

	public delegate void CallBackDel (string strVal);
	public CallBackDel callBack;


	//Should not show Any AD befre the time given here
	public float _fTimeGapForEachAd;

	static UnityInteractor mUnityInteractor;

	float fTime = 0;
	bool mbShowAd = true;

	void Awake(){

		DontDestroyOnLoad (gameObject);
		mUnityInteractor = this;

	}

	public static void Send(eInteractionType reqType, string strId = null, string strValue = null, CallBackDel callBackFunc = null){

		// Each call replaces the stored callback, even with null.
		mUnityInteractor.callBack = callBackFunc;

		if (reqType == eInteractionType.eSHOW_FULL_SCREEN_AD
			|| reqType == eInteractionType.eSHOW_BANNER_BOTTOM_AD
			|| reqType == eInteractionType.eHIDE_BANNER_AD) {
		
			if (PlayerPrefs.GetInt ("RemoveAds") == 1) {
				return;
			} else if (reqType == eInteractionType.eSHOW_FULL_SCREEN_AD ) {
				if (!mUnityInteractor.mbShowAd) {
					return;
				} 
				mUnityInteractor.mbShowAd = false;
			}
		}
		UnityAndroid.Send ((int)reqType, strId, strValue);
	}

	void Update(){
		if (!mbShowAd) {
			fTime += Time.deltaTime;
		}

		// The timer advances only while full-screen ads are blocked; reaching the gap unblocks
		// them and resets the timer.
		if (fTime >= _fTimeGapForEachAd) {
			mbShowAd = true;
			fTime = 0;
		}

	

	}
		
	public void CallBackReceiver(string strVal){
		callBack (strVal);
	}

}
