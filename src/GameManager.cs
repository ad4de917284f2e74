/*
 * Manages the scene environment and the gameplay session. Shortly after start it picks one of two
 * environments at random, and it can toggle between them. Each switch keeps the active object,
 * skybox, light intensity and background track in step by index. It creates the gameplay handler
 * prefab for a mode, saving the mode and a reset continue counter in PlayerPrefs, and can destroy
 * and recreate it with the same mode.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

    // Public references
    public GameObject _goGameplayHandler;
    public GameObject _goDirLight;
    public GameObject _goSplash;
    public GameObject[] _goEnvironment;

    public Material[] _matSkyBox;
    public Camera _camEnvCam;
    
    // Private references
    GameObject mgoGameplayHandler;
    
    // Private variables
    int miCurrentMode = 0;
    int miCurrentEnvironment;
    

    // Use this for initialization
    void Start() {

        PlayerPrefs.SetInt("Instruction", 0);
        // The delay moves this call out of Start. ResetEnvironment uses SoundHandler.Instance,
        // which is only assigned in SoundHandler's own Start.
        Invoke("ResetEnvironment", 0.1f);
        Application.targetFrameRate = 60;

    }

    /// <summary>
    //To set Spalsh
    /// </summary>
    public void SetSplash()
    {
        
        Instantiate(_goSplash);

    }

    /// <summary>
    //To Change the Environment
    /// 0= Night
    /// 1= Afternoon
    /// </summary>
    public void ChangeEnvironment()
    {
        if (miCurrentEnvironment == 0)
        {
            miCurrentEnvironment = 1;
            _goDirLight.GetComponent<Light>().intensity = 0.85f;

            SoundHandler.Instance.PLayBackGroundSound(2);

        }
        else if(miCurrentEnvironment == 1)
        {
            miCurrentEnvironment = 0;
            _goDirLight.GetComponent<Light>().intensity = 1.0f;

            SoundHandler.Instance.PLayBackGroundSound(1);

        }
        // Both _goEnvironment and _matSkyBox need entries at index 0 and 1. Both environments are
        // turned off first, then only the current one is turned on.
        _goEnvironment[0].SetActive(false);
        _goEnvironment[1].SetActive(false);
        _goEnvironment[miCurrentEnvironment].SetActive(true);

        _camEnvCam.GetComponent<Skybox>().material = _matSkyBox[miCurrentEnvironment];

    }

    /// <summary>
    //To Reset Environment
    /// </summary>
    public void ResetEnvironment()
    {
        _goEnvironment[0].SetActive(false);
        _goEnvironment[1].SetActive(false);
        // The integer overload excludes the upper bound, so this yields 0 or 1.
        miCurrentEnvironment = Random.Range(0, 2);

        _goEnvironment[miCurrentEnvironment].SetActive(true);
        _camEnvCam.GetComponent<Skybox>().material = _matSkyBox[miCurrentEnvironment];

        if (miCurrentEnvironment == 0)
        {
            _goDirLight.GetComponent<Light>().intensity = 1.0f;

            SoundHandler.Instance.PLayBackGroundSound(1);
        }
        else if (miCurrentEnvironment == 1)
        {
            _goDirLight.GetComponent<Light>().intensity = 0.85f;

            SoundHandler.Instance.PLayBackGroundSound(2);
        }
         
    }

    /// <summary>
    /// To initialize the gameplay
    /// 1=Tilt	
    /// 2=SpinTilt	
    /// 3=MovingTargetTilt	
    /// </summary>
    /// <param name="iMode"></param>
    public void LoadGameplayHandler(int iMode)
    {
        // Resets the continue counter, so ContinueExtraTime's first offer in a new game costs 1000
        // coins.
        PlayerPrefs.SetInt("ContinueTimeNo", 1);
        miCurrentMode = iMode;
        // ModeNo must be saved before Instantiate, because the handler reads it in its Start to
        // choose a straight or circular target board.
        PlayerPrefs.SetInt("ModeNo", miCurrentMode);
     
        mgoGameplayHandler = Instantiate(_goGameplayHandler);

    }

    /// <summary>
    //To Unload gameplay
    /// </summary>
    public void UnloadGameplayHandler()
    {
        if (mgoGameplayHandler != null)
        {
            Destroy(mgoGameplayHandler);
            mgoGameplayHandler = null;
        }
    }

    /// <summary>
    //To Reload gameplay
    /// </summary>
    public void ReloadGame()
    {

        // Destroying the old handler removes its bow and boards through its OnDestroy, and then a
        // new handler is built in the same mode.
        UnloadGameplayHandler();
        LoadGameplayHandler(miCurrentMode);


    }


}
