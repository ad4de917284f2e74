/*
 * Runs the coin store screen. On start it shows the saved coin balance, blanks the remove-ads
 * label if ads were already removed, and hides the banner ad. Button clicks do one of three
 * things: start a purchase, start a video ad through UnityInteractor, or go back to the screen
 * recorded in PlayerPrefs "PrevScreen". Purchase and video ad results both come back through
 * OnCallBackFromExternal, which adds coins to the "NoofCoins" key and refreshes the label. A
 * purchase stores its coin amount in miCoinsToBeAdded before sending, and the callback adds that
 * stored amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinPurchase : MonoBehaviour {

    // Public references
    public GameObject _goCoinText;
    public GameObject _goRemoveAds;

    /// <summary>
    /// Coin amount of the pending purchase. OnBuy sets it and OnBuySucceed reads it when the result
    /// arrives; it keeps its last value between purchases.
    /// </summary>
    int miCoinsToBeAdded;

    // Use this for initialization
    void Start () {

        // Points the canvas at the scene object named "HUDCamera" so this UI renders through that
        // camera.
        gameObject.GetComponent<Canvas>().worldCamera = GameObject.Find("HUDCamera").GetComponent<Camera>();

        SetCoinText();
        SetRemoveAdsBtn();
        UnityInteractor.Send(eInteractionType.eHIDE_BANNER_AD, null, null, null);

	}

    /// <summary>
    /// To Buy coins from the store
    /// </summary>
    /// <param name="goButton"></param>
    public void OnBtnClicked(GameObject goButton)
    {
        string strBtnName = goButton.name;

        // Button names "BuyBtn1" to "BuyBtn6" map to channels 1 to 6, and a name that matches no
        // branch does nothing.
        if (strBtnName == "BuyBtn1")
            OnBuy(1);
        else if (strBtnName == "BuyBtn2")
            OnBuy(2);
        else if (strBtnName == "BuyBtn3")
            OnBuy(3);
        else if (strBtnName == "BuyBtn4")
            OnBuy(4);
        else if (strBtnName == "BuyBtn5")
            OnBuy(5);
        else if (strBtnName == "BuyBtn6")
            OnBuy(6);
        else if (strBtnName == "BackBtn")
        {
            // The screen that opened the store writes PrevScreen. Values 1 to 5 pick the screen to
            // return to, and any other value leaves this screen open.
            if (PlayerPrefs.GetInt("PrevScreen") == 1)
                UIHandler.ShowScreen("MainMenu");
            else if ( PlayerPrefs.GetInt("PrevScreen") == 2 )
                UIHandler.ShowScreen("LevelSelect");
            else if (PlayerPrefs.GetInt("PrevScreen") == 3)
                UIHandler.ShowScreen("GameOver");
            else if (PlayerPrefs.GetInt("PrevScreen") == 4)
                UIHandler.ShowScreen("PausePopUp");
            else if (PlayerPrefs.GetInt("PrevScreen") == 5)
                UIHandler.ShowScreen("DoUWantToContinue");
        }
        else if (strBtnName == "FreeCoinBtn")
        {
            UnityInteractor.Send(eInteractionType.eSHOW_VIDEO_AD, null, null, OnCallBackFromExternal);
        }
    }

    /// <summary>
    /// To evaluate the channel number and the nomber of coins to add
    /// </summary>
    /// <param name="iCh"></param>
    void OnBuy(int iCh)
    {
        // A channel outside 1 to 6 leaves miCoinsToBeAdded at its previous value, but the request
        // below is still sent.
        switch (iCh)
        {
            case 1:
                miCoinsToBeAdded = 1000;
                break;
            case 2:
                miCoinsToBeAdded = 3000;
                break;
            case 3:
                miCoinsToBeAdded = 7000;
                break;
            case 4:
                miCoinsToBeAdded = 9000;
                break;
            case 5:
                miCoinsToBeAdded = 12000;
                break;
            case 6:
                miCoinsToBeAdded = 15000;
                break;

        }


        // The channel is sent as text: OnBuy(3), for example, sets 7000 coins and then sends "3".
        UnityInteractor.Send(eInteractionType.eIN_APP_PURCHASE, string.Empty + iCh, null, OnCallBackFromExternal);


    }

    /// <summary>
    /// To Remove Reove Ads Btn when banner is removed
    /// </summary>
    void SetRemoveAdsBtn()
    {
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            _goRemoveAds.GetComponent<Text>().text = string.Empty;
        }
    }

    /// <summary>
    /// CallBack Method from purchase and video ad
    /// </summary>
    /// <param name="str">IN APP PURCHASE(RestoreTransaction),CHANNEL NUMBER,CALLBACK BOOOL (“False” in case of failure ,”True” in case of success.) </param>
    void OnCallBackFromExternal(string str)
    {
       Debug.Log(str);
        string[] strArray = str.Split(',');
        // The result arrives as comma-separated type, channel and result. For example,
        // "InApp,3,TRUE" calls OnBuySucceed, which adds the 7000 coins stored by OnBuy(3).
        // "Restored" takes the same path, and all matches are case-sensitive.
        if (strArray[0] == "InApp" || strArray[0] == "Restored")
        {
            if (strArray[2] == "TRUE")
            {
                if (strArray[1] == "1" || strArray[1] == "2" || strArray[1] == "3" || strArray[1] == "4" || strArray[1] == "5" || strArray[1] == "6")
                {
                    OnBuySucceed();

                    // The first successful purchase also turns ads off: it sets the flag, hides
                    // the banner and blanks the label. Later purchases skip this step.
                    if (PlayerPrefs.GetInt("RemoveAds") != 1)
                    {
                        PlayerPrefs.SetInt("RemoveAds", 1);
                        UnityInteractor.Send(eInteractionType.eHIDE_BANNER_AD, null, null, null);
                        SetRemoveAdsBtn();
                    }
                }
            }
        }

        if (strArray[0] == "VideoAd")
        {
            if (strArray[2] == "TRUE" && strArray[1] == "0")
            {
                // A finished video ad on channel "0" grants a fixed 500 coins, separate from
                // miCoinsToBeAdded.
                PlayerPrefs.SetInt("NoofCoins", PlayerPrefs.GetInt("NoofCoins") + 500);
                SetCoinText();

            }
            //No Video Ads available PopUp
            if (strArray[2] == "FALSE")
            {
                Debug.Log("NO Ads PoUp");
            }
        }

    }

    /// <summary>
    /// to update the coin count
    /// </summary>
    public void OnBuySucceed()
    {
        PlayerPrefs.SetInt("NoofCoins", PlayerPrefs.GetInt("NoofCoins") + miCoinsToBeAdded);
        SetCoinText();

    }

    /// <summary>
    /// to update the UI element for coin count
    /// </summary>
    public void SetCoinText()
    {

        _goCoinText.GetComponent<Text>().text = string.Empty + PlayerPrefs.GetInt("NoofCoins");

    }

    // Update is called once per frame
    void LateUpdate () {
        // Escape returns through the same PrevScreen mapping as BackBtn.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (PlayerPrefs.GetInt("PrevScreen") == 1)
                UIHandler.ShowScreen("MainMenu");
            else if (PlayerPrefs.GetInt("PrevScreen") == 2)
                UIHandler.ShowScreen("LevelSelect");
            else if (PlayerPrefs.GetInt("PrevScreen") == 3)
                UIHandler.ShowScreen("GameOver");
            else if (PlayerPrefs.GetInt("PrevScreen") == 4)
                UIHandler.ShowScreen("PausePopUp");
            else if (PlayerPrefs.GetInt("PrevScreen") == 5)
                UIHandler.ShowScreen("DoUWantToContinue");
        }
    
	}
}
