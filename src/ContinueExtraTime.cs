/*
 * Offers a player whose time ran out a paid continue. At start it reads the cost from PlayerPrefs,
 * shows it in the title and coin labels, plays a pop-up sound and shows a full-screen ad. Paying
 * deducts the coins, raises the next cost and restores the bow with 20 more seconds. Without
 * enough coins, it opens the coin store marked to return here.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ContinueExtraTime : MonoBehaviour {

    // Public references
    public GameObject _goCoinText;
    public GameObject _goTitleText;

    int iNoofCoinsNeeded;

    // Use this for initialization
    void Start () {

        gameObject.GetComponent<Canvas>().worldCamera = GameObject.Find("HUDCamera").GetComponent<Camera>();


        // ContinueTimeNo is set to 1 when a game loads, so the first continue costs 1000 coins,
        // the second 2000, and so on.
        iNoofCoinsNeeded = PlayerPrefs.GetInt("ContinueTimeNo") * 1000;

        SetTitleText();
        SetCoinText();

        SoundHandler.Instance.PlayPopUpSound();

        UnityInteractor.Send(eInteractionType.eHIDE_BANNER_AD, null, null, null);
        UnityInteractor.Send(eInteractionType.eSHOW_FULL_SCREEN_AD, null, null, null);

	}
	
    /// <summary>
    /// To Vertify Continue button is clicked and bases on it callback extraTime o loas CoinPurchase
    /// </summary>
    /// <param name="goButton"></param>
	public void OnBtnClicked( GameObject goButton ) {

        string strBtnName = goButton.name;

        if( strBtnName == "Yes" )
        {
            int iCoinCount = PlayerPrefs.GetInt("NoofCoins");
            if (iNoofCoinsNeeded <= iCoinCount )
            {
                // The counter is raised before spending, so the next offer in this game costs 1000
                // more.
                PlayerPrefs.SetInt("ContinueTimeNo", PlayerPrefs.GetInt("ContinueTimeNo") + 1);
                PlayerPrefs.SetInt("NoofCoins", iCoinCount - iNoofCoinsNeeded);
                UIHandler.ShowScreen("GameplayHUD");

                // Instantiate names copies with a "(Clone)" suffix, so the bow is looked up by
                // that name. If it is missing, the HUD is shown but the timer is not reset.
                GameObject goBow = GameObject.Find("BOWP(Clone)");

                if (goBow != null)
                {
                    goBow.GetComponent<TimeHandler>().SetGameTime(20);
                    goBow.GetComponent<BowAnimationControl>().SetBowOnContinue();
                    goBow.GetComponent<BowAnimationControl>().Pause = false;
                }
            }
            else
            {
                // PrevScreen 5 makes CoinPurchase's back button and Escape key return to
                // "DoUWantToContinue".
                PlayerPrefs.SetInt("PrevScreen", 5);
                UIHandler.ShowScreen("CoinPurchase");
            }
        }
        else if ( strBtnName == "No" )
            UIHandler.ShowScreen("GameOver");
        else if( strBtnName == "CoinBtn" )
        {
            PlayerPrefs.SetInt( "PrevScreen", 5 );
            UIHandler.ShowScreen( "CoinPurchase" );
        }
    }

    /// <summary>
    //To Update Coin Text
    /// </summary>
    public void SetCoinText() {

        _goCoinText.GetComponent<Text>().text = string.Empty + PlayerPrefs.GetInt("NoofCoins");

    }

    /// <summary>
    //To Update Title Text
    /// </summary>
    public void SetTitleText() {
        _goTitleText.GetComponent<Text>().text = "Do you want to continue with \n extra 20 Seconds for " + iNoofCoinsNeeded + " Coins?";

    }


    // Update is called once per frame
    void LateUpdate () {

        if ( Input.GetKeyDown( KeyCode.Escape ) )
        {
            UIHandler.ShowScreen("GameOver");
        }

	}
}
