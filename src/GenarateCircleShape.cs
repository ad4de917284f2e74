using UnityEngine;

public class GenarateCircleShape : MonoBehaviour {


    //Public reference
    public GameObject _goTargetBoard;
    public Texture _texGoldenTarget;

    //Private variables

    private int miNoofBoards;
    private int miSpecialBoardRandNo;
    private bool mbSpecialBoardAdded;
    // Use this for initialization
    void Start()
    {
        Initialize();
    }

    /// <summary>
    /// To set Inirialize the Circular Board
    /// </summary>
    void Initialize()
    {
        // The integer range excludes 14, so the gold board appears when 8 to 13 of the 19 boards
        // (11+5+3) remain.
        miSpecialBoardRandNo = Random.Range(8, 14);
        mbSpecialBoardAdded = false;
        miNoofBoards = 0;
        // Each ring takes a radius, a board count and a rotation speed. The negative speed turns
        // the middle ring the other way.
        CreateCircularForm(5.2f, 11, 35);
        CreateCircularForm(3.2f, 5, -40f);
        CreateCircularForm(1.2f, 3, 50);

    }

    /// <summary>
    /// To Create CircularForm
    /// </summary>
    /// <param name="fRadius"> radisu of the circle</param>
    /// <param name="iTotalNoofObjects">circiular board count</param>
    /// <param name="fRotaionSpeed">circuilar objects rotation speed</param>
    public void CreateCircularForm(float fRadius, int iTotalNoofObjects, float fRotaionSpeed)
    {
        Vector3 center = this.transform.position;

        for (int i = 0; i < iTotalNoofObjects; i++)
        {
            Vector3 pos = CirclePosition(center, fRadius, i, iTotalNoofObjects);
            // Each board is turned to face the ring centre.
            Quaternion rot = Quaternion.FromToRotation(Vector3.forward, center - pos);
            GameObject clone = Instantiate(_goTargetBoard, pos, rot);
            clone.GetComponent<CircularPath>().InitializeObject(this.gameObject, fRotaionSpeed);
            clone.transform.parent = this.transform;
            miNoofBoards++;
        }
    }


    /// <summary>
    /// To Remove board when Arrow hits
    /// </summary>
    /// <param name="goArrow">GameObject</param>
    /// <param name="goTarget">GameObject</param>
    public void RemoveBoard(GameObject goArrow, GameObject goTarget)
    {
        // miNoofBoards counts the boards still standing in this round.
        miNoofBoards--;
        // Clearing every board or hitting the gold board ends the round with a time bonus.
        if (miNoofBoards == 0 || goTarget.GetComponent<CircularPath>()._bSpecialBoard )
        {
            // reset all the board to new
            ResetBoardWithExtraTime(goArrow);
        }
        else
        {
            // Add the special gold board on target
            if (!mbSpecialBoardAdded && miNoofBoards == miSpecialBoardRandNo)
            {
                mbSpecialBoardAdded = true;
                // Destroy takes effect at the end of the frame, so goTarget is still a child
                // during the loop below and has to be skipped.
                Destroy(goTarget);
                int iTemp = 0;
                // The integer range excludes the maximum, so the pick is index 0 to miNoofBoards-2
                // among the other children, in child order.
                int iRand = Random.Range(0, miNoofBoards - 1);
                foreach (Transform child in transform)
                {
                    if (child.gameObject == goTarget) continue;
                    if (iTemp == iRand)
                    {
                        child.gameObject.GetComponent<MeshRenderer>().material.mainTexture = _texGoldenTarget;
                        child.gameObject.GetComponent<CircularPath>()._bSpecialBoard = true;
                    }
                    iTemp++;
                }
            }
        }
    }

    /// <summary>
    /// To Reset Circular Board With Extra Time
    /// </summary>
    /// <param name="goArrow"></param>
    public void ResetBoardWithExtraTime(GameObject goArrow)
    {
        foreach (Transform child in transform)
        {
            // Children are destroyed only at the end of the frame, which is why the rebuild below
            // is delayed.
            Destroy(child.gameObject);

        }

        // The bonus is 25 minus the boards left. Clearing all boards gives 25, and hitting gold
        // with 10 left gives 15.
        goArrow.GetComponent<ArrowCollision>().SetTimeBonus(25 - miNoofBoards);
        // The 0.5 s delay keeps the new boards from being built while the old children still
        // exist.
        Invoke("Initialize", 0.5f);

    }

    /// <summary>
    /// To calculate the position for the circular object
    /// </summary>
    /// <param name="center">center pos of the board</param>
    /// <param name="radius">radius from the center</param>
    /// <param name="iObjNo">boardCouont</param>
    /// <param name="iTotalNoofObjects">no of boards to create</param>
    /// <returns></returns>
    private Vector3 CirclePosition(Vector3 center, float radius, int iObjNo, int iTotalNoofObjects)
    {
        float fAngle;
        // The division is on integers before conversion, so angles are truncated. For 11 boards,
        // board 1 sits at 32° rather than 32.7°.
        fAngle = (iObjNo * 360) / iTotalNoofObjects;

        Vector3 pos = new Vector3();
        pos.x = center.x + radius * Mathf.Sin(fAngle * Mathf.Deg2Rad);
        pos.y = center.y + radius * Mathf.Cos(fAngle * Mathf.Deg2Rad);
        // Boards sit one unit in front of the centre on z.
        pos.z = center.z + 1.0f;

        return pos;
    }

    /// <summary>
    /// To Pause/unPause the roation of the CircularBoard
    /// </summary>
    /// <param name="val"></param>
    public void SetMovement(bool val)
    {
        foreach (Transform child in transform)
        {
            child.gameObject.GetComponent<CircularPath>().SetMovement(val);
        }
    }
}
