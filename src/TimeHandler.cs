using UnityEngine;

public class TimeHandler : MonoBehaviour {

    // Public referance
    public GameObject _goGameplayHUD;

    // Private variables

    float mfTime;
    float mfTimeStep;
    int miScore;
    int miNoofCoins;
    int miWind;

	// Use this for initialization
	void Start () {

        mfTimeStep = 1.0f;
        // Each round starts with 60 seconds.
        mfTime = 60;
        miScore = 0;

        miNoofCoins = PlayerPrefs.GetInt("NoofCoins");
	
	}
	
	// Update is called once per frame
	void Update () {

        // To count the time and pass the time to the UI Element GameplayHUD
        if (!gameObject.GetComponent<BowAnimationControl>().Pause && mfTime > 0 )
        {
            // mfTimeStep times each whole second, so mfTime only changes in steps of one.
            mfTimeStep -= Time.deltaTime;
            if (mfTimeStep <= 0)
            {
                mfTimeStep = 1.0f;
                mfTime--;
				
                if( _goGameplayHUD != null )
				{
					// A beep sounds on each of the last five ticks, from 5 down to 0, but only
					// once the HUD is set.
					if( mfTime < 6 ) SoundHandler.Instance.PlayBeepSound(); 
				    _goGameplayHUD.GetComponent<GameplayHUD>().SetTimeText(mfTime);
				}
                // mfTime hits exactly 0 only if it was set to a whole number. After that the
                // mfTime > 0 guard stops the countdown.
                if (mfTime == 0)
                {
                    gameObject.GetComponent<BowAnimationControl>().OnGameOver();
                }
            }
        }

	}

    /// <summary>
    /// To reset time
    /// </summary>
    /// <param name="fTime"></param>
    public void SetGameTime(float fTime)
    {
        mfTime = fTime;

    }
    public float GetGameTime()
    {
        return mfTime;

    }

    /// <summary>
    /// To update the score on Hit, and update the count of the coins
    /// </summary>
    /// <param name="iScore"></param>
    public void AddToScore(int iScore)
    {
        miScore += iScore;
        // The stored count is re-read so coins spent or bought elsewhere are not overwritten.
        miNoofCoins = PlayerPrefs.GetInt("NoofCoins");
        // One coin is earned per 10 points of this hit, with integer division, so 25 points give 2
        // coins.
        miNoofCoins += iScore / 10;
        PlayerPrefs.SetInt("NoofCoins", miNoofCoins);

        if (_goGameplayHUD != null)
        {
            _goGameplayHUD.GetComponent<GameplayHUD>().SetScoreText(miScore);
            _goGameplayHUD.GetComponent<GameplayHUD>().SetCoinText(miNoofCoins);

        }
    }

    /// <summary>
    /// TO update the wind display
    /// </summary>
    /// <param name="iWind"></param>
    public void SetWindTxt(int iWind)
    {
        miWind = iWind;

        if (_goGameplayHUD != null)
        {
            _goGameplayHUD.GetComponent<GameplayHUD>().SetWindText(miWind);
        }



    }

    /// <summary>
    /// To Get Current Score
    /// </summary>
    /// <returns></returns>
    public int GetScore()
    {
        return miScore;
    }


    /// <summary>
    /// To update time ,score and coins on initializing the UI elements
    /// </summary>
    public void Initialize()
    {
        // This pushes the current state to a HUD that was attached after play began.
        if( _goGameplayHUD != null )
        {
            miNoofCoins = PlayerPrefs.GetInt("NoofCoins");
            _goGameplayHUD.GetComponent<GameplayHUD>().SetWindText(miWind);
            _goGameplayHUD.GetComponent<GameplayHUD>().SetTimeText(mfTime);
            _goGameplayHUD.GetComponent<GameplayHUD>().SetScoreText(miScore);
            _goGameplayHUD.GetComponent<GameplayHUD>().SetCoinText(miNoofCoins);
        }



    }
}
