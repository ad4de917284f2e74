using UnityEngine;

public class ProgressBar : MonoBehaviour {

	public float _fProgressValue;
	public GameObject _goProgressBar;

	Vector3 mvScale;


	// Use this for initialization
	void Start () {
		mvScale = transform.localScale;		
	}
	
	// Update is called once per frame
	void Update () {
		// Progress is expected in 0..1; 0.5 halves the bar's starting x scale only if that scale
		// was 1.
		mvScale.x = _fProgressValue;
		transform.localScale = mvScale;		
		// Texture scale follows the same value so the texture is cropped rather than squashed.
		_goProgressBar.GetComponent<Renderer> ().material.mainTextureScale = new Vector2 (_fProgressValue, 1);
	}


}
