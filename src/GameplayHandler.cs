using UnityEngine;


public class GameplayHandler : MonoBehaviour {

    // Public references
    public GameObject _goBowControl;
    public GameObject _goTargetBoard;
    public GameObject _goCircularTargetBoard;

    // Private references

    GameObject mgoBowControl;
    GameObject mgoTargetBoard;
    GameObject mgoCircularTargetBoard;



    // Use this for initialization
    void Start () {

        LoadGame();
    
	}

    /// <summary>
    /// To Initialize the environment according to the mode
    /// </summary>
    public void LoadGame()
    {
        int iMode = PlayerPrefs.GetInt("ModeNo");

        LoadBow();

        // Modes 1 and 3 share the flat board and mode 2 uses the circular one. Any other mode
        // loads only the bow.
        if (iMode == 1 || iMode == 3)
            LoadTargetBoard();
        else if (iMode == 2)
            LoadCircularTargetBoard();
    }


    /// <summary>
    //To Instantiate the prefab for bow
    /// </summary>
    public void LoadBow()
    {
        mgoBowControl = Instantiate(_goBowControl);

    }

    /// <summary>
    //To Destroy the bow on unload
    /// </summary>
    public void UnloadBow()
    {
        if ( mgoBowControl != null )
        {
            // The camera is detached first so that, if it is parented under the bow, Destroy does
            // not remove it along with the bow.
            Camera.main.transform.parent = null;
            mgoBowControl.GetComponent<BowAnimationControl>().ResetMainCamera();
            Destroy(mgoBowControl);
            mgoBowControl = null;
        }
           
    }

    /// <summary>
    //Instantiate the prefab for TargetBoard
    /// </summary>
    public void LoadTargetBoard()
    {
        mgoTargetBoard = Instantiate(_goTargetBoard);

    }

    /// <summary>
    //To Destroy the TargetBoard on unload
    /// </summary>
    public void UnloadTargetBoard()
    {
        if ( mgoTargetBoard != null )
        {
            Destroy(mgoTargetBoard);
            mgoTargetBoard = null;
        }

    }

    /// <summary>
    /// To instantiate the CircularBoard
    /// </summary>
    public void LoadCircularTargetBoard()
    {
        mgoCircularTargetBoard = Instantiate(_goCircularTargetBoard);

    }

    /// <summary>
    /// TO Destroy the CircularBoard
    /// </summary>
    public void UnloadCircularTargetBoard()
    {
        if ( mgoCircularTargetBoard != null )
        {
            Destroy(mgoCircularTargetBoard);
            mgoCircularTargetBoard = null;
        }

    }

    /// <summary>
    /// TO initialize the GameplayHUD UI Element
    /// </summary>
    /// <param name="goGameplayHUD"></param>
    public void SetGameplayHUD ( GameObject goGameplayHUD )
    {
        // This needs mgoBowControl, which is only set once LoadBow has run from Start. Calling it
        // earlier throws.
        this.mgoBowControl.GetComponent<TimeHandler>()._goGameplayHUD = goGameplayHUD;
        this.mgoBowControl.GetComponent<TimeHandler>().Initialize();
    }

    void OnDestroy()
    {
        // Each unload checks for null, so boards that were never loaded for this mode are skipped.
        UnloadBow();
        UnloadCircularTargetBoard();
        UnloadTargetBoard();
    }
}
