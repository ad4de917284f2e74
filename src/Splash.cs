using UnityEngine;

public class Splash : MonoBehaviour
{

    Color mcolSplashColor;

    // Use this for initialization
    void Start()
    {
        mcolSplashColor = this.gameObject.GetComponent<SpriteRenderer>().color;

    }
    // Update is called once per frame
    void Update()
    {
        // Alpha drops by 0.05 per frame. From 1 it falls below 0.01 after 20 frames, about 0.33 s
        // at 60 fps.
        mcolSplashColor.a -= 0.05f;
        this.gameObject.GetComponent<SpriteRenderer>().color = mcolSplashColor;

        if (mcolSplashColor.a < 0.01f)
        {
            Destroy(this.gameObject);
        }
    }
}
