using UnityEngine;

public class TargetBoard : MonoBehaviour {

    // Public referance
    public GameObject _goDummyChild;

    public float _fSpeed;


    bool mbMove;
    bool mbStopOnShoot;
    bool mbPause;

    int iDir;
    int miModeNo;
    float mfTime;
    int iArrowCount;

	// Use this for initialization
	void Start () {

        miModeNo = PlayerPrefs.GetInt("ModeNo");

        mbMove = false;
        mbStopOnShoot = true;
        iArrowCount = 0;
        // The integer range excludes 3, so the starting direction is 1 or 2.
        iDir = Random.Range(1, 3);

	}



    /// <summary>
    /// To move target board on hit
    /// </summary>
    /// <param name="pos">hit position</param>
    /// <param name="goCollidedArrow">GameObject</param>
    public void HitOnTarget(Vector3 pos,GameObject goCollidedArrow)
    {
        iArrowCount++;

        // The arrow is parented to the dummy child so it moves with the board.
        goCollidedArrow.transform.parent = _goDummyChild.transform;
        Camera.main.transform.parent = null;

        DongMovement( goCollidedArrow );
        
        if (miModeNo == 1)
        {
            // In mode 1 the board starts sliding only after the second hit.
            if( iArrowCount > 1 )
            {
                mbMove = true;
            }

        }

        else if (miModeNo == 3)
        {
            // In mode 3 the board jumps to a random spot one second after each hit.
            Invoke("ChangePos", 1);
        }



    }

    /// <summary>
    /// To shake the arrow after hit
    /// </summary>
    /// <param name="goCollidedArrow"></param>
    void DongMovement( GameObject goCollidedArrow )
    {
        goCollidedArrow.transform.eulerAngles = new Vector3( 0, 0, 0 );
        iTween.ShakeRotation( goCollidedArrow, iTween.Hash( "x", 3, "time", 0.5f, "easetype", iTween.EaseType.easeInElastic ) );

    }

    // Update is called once per frame
    void Update()
    {
        if (mbPause == true)
            return;

        // mbStopOnShoot starts true, and setting it false halts the sliding.
        if (mbMove == true && this.mbStopOnShoot == true)
        {
            mfTime += Time.deltaTime;
            if (mfTime > 2)
            {
                // The timer restarts at -2, so after the first 2 s each direction lasts 4 s.
                mfTime = -2;
                if (iDir == 1)
                {
                    iDir = 2;
                }
                else
                {
                    iDir = 1;
                }
            }
            if (iDir == 1)
            {
                Vector3 pos = transform.position;
                pos.x++;
                // The Lerp aims one unit ahead with t = deltaTime × _fSpeed, so the board moves
                // about _fSpeed units a second. Lerp clamps t, so it never moves more than one
                // unit a frame.
                transform.position = Vector3.Lerp(transform.position, pos, Time.deltaTime * _fSpeed);
            }
            else if (iDir == 2)
            {
                Vector3 pos = transform.position;
                pos.x--;
                transform.position = Vector3.Lerp(transform.position, pos, Time.deltaTime * _fSpeed);
            }
        }
    }



    /// <summary>
    ///To change the postion after the arrow hits
    /// </summary>
    void ChangePos()
    {
        Vector3 pos = transform.position;
        // The float Random.Range picks a point within x -6..6, y -1..2 and z -36..-28.
        pos.x = Random.Range(-6f, 6f);
        pos.y = Random.Range(-1.0f, 2.0f);
        pos.z = Random.Range(-36.0f, -28);
        transform.position = pos;
    }


    public void SetPause(bool val)
    {
        mbPause = val;
    }

    /// <summary>
    /// To Pause the forward movement after the arrow hit
    /// </summary>
    /// <param name="val"></param>
    public void SetStopOnShoot(bool val)
    {
        mbStopOnShoot = val;
    }


}
