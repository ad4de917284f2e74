using UnityEngine;

public class SoundHandler : MonoBehaviour {


    public AudioClip _AudBGM1;
    public AudioClip _AudBGM2;
    public AudioClip _AudClick;
    public AudioClip _AudPopUp;
    public AudioClip _AudPull;
    public AudioClip _AudHit;
    public AudioClip _AudRelease;
    public AudioClip _AudPlateBreak;
    public AudioClip _AudBeep;

    // Singleton design pattern -allow only one instance of this class
    public static SoundHandler mInstance;

    // Property for the Sigleton instance
    public static SoundHandler Instance
    {
        get
        {
            return mInstance;
        }
    }

    bool mbSoundAdd;

    // Use this for initialization
    void Start()
    {
        mInstance = this;

        mbSoundAdd = true;
    }
    void Update()
    {
        if (mbSoundAdd)
        {
            // The volume fades up by 0.008 per frame. From 0 it reaches 1 after 125 frames, about
            // 2 s at 60 fps, so the fade speed depends on frame rate.
            gameObject.GetComponent<AudioSource>().volume += 0.008f;
            if (gameObject.GetComponent<AudioSource>().volume >= 1.0f)
            {
                mbSoundAdd = false;
            }
        }
    }


    /// <summary>
    /// To Stop bgm
    /// </summary>
    public void PauseBackGroundSound()
    {
        Debug.Log( "PauseBackGroundSound" + " SoundHandler" );
        gameObject.GetComponent<AudioSource>().Stop();
    }

    /// <summary>
    ///To play bgm 1 or 2
    /// </summary>
    /// <param name="iVal"></param>
    public void PLayBackGroundSound(int iVal = 0)
    {
        // Any value other than 1 or 2, including the default 0, keeps the current clip.
        if (iVal == 1)
        {
            gameObject.GetComponent<AudioSource>().clip = _AudBGM1;
        }
        if (iVal == 2)
        {
            gameObject.GetComponent<AudioSource>().clip = _AudBGM2;
        }

        // PlayerPrefs returns 0 for a missing key, so music stays off until "Music" is set to 1.
        if ( PlayerPrefs.GetInt( "Music" ) == 1 )
        {
            // Calling this again while the track is already playing does not restart it.
            if (!gameObject.GetComponent<AudioSource>().isPlaying)
            {
                gameObject.GetComponent<AudioSource>().Play();
            }

        }
        else
        {
            Debug.Log("PlayMode" + " SoundHandler2");
            this.gameObject.GetComponent<AudioSource>().Stop();
        }

    }

    /// <summary>
    /// To Play Click sound
    /// </summary>
    public void PlayClickSound()
    {
        // Effects go through the same AudioSource as the music, so the start-up fade also affects
        // them. All effect methods need "Sound" set to 1.
        if ( PlayerPrefs.GetInt( "Sound" ) == 1 )
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot( _AudClick );
        }
    }

    /// <summary>
    /// To Play Hit Sound
    /// </summary>
    public void PlayHitSound()
    {
        if ( PlayerPrefs.GetInt( "Sound" ) == 1 )
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot( _AudHit );
        }
    }

    /// <summary>
    /// To Play PlaterBreak Sound
    /// </summary>
    public void PlayPlateBreakSound()
    {
        if ( PlayerPrefs.GetInt( "Sound" ) == 1 )
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot( _AudPlateBreak );
        }
    }

    /// <summary>
    /// To Play PopUp Sound
    /// </summary>
    public void PlayPopUpSound()
    {
        if ( PlayerPrefs.GetInt( "Sound" ) == 1 )
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot( _AudPopUp );
        }
    }

    /// <summary>
    /// To Play Pull Sound
    /// </summary>
    public void PlayPullSound()
    {
        if ( PlayerPrefs.GetInt( "Sound" ) == 1 )
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot( _AudPull );
        }
    }

    /// <summary>
    /// To Play Release Sound
    /// </summary>
    public void PlayReleaseSound()
    {
        if ( PlayerPrefs.GetInt( "Sound" ) == 1 )
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot( _AudRelease );
        }
    }

    /// <summary>
    /// To Play Beep Sound
    /// </summary>
    public void PlayBeepSound()
    {
        if ( PlayerPrefs.GetInt( "Sound" ) == 1 )
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot( _AudBeep );
        }
    }



}
