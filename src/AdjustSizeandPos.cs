/*
 * Scales this object's size, and optionally its x position, once at start by how far the screen's
 * width-to-height ratio differs from a reference ratio that is chosen by orientation.
 */
using UnityEngine;

public class AdjustSizeandPos : MonoBehaviour {

	public bool _bAdjustSizeAccordingToScreenOnlyInX;
	public bool _bAdjustSizeAccordingToScreen;
	public bool _bAdjustPositionAccordingToScreen;


	// Use this for initialization
	void Start () {
		float fDefaultScreen = 1.3334f;
		if (Screen.width < Screen.height) {
			fDefaultScreen = 3.0f / 4.0f;
		}

		// For example, a 1920x1080 landscape screen gives 1.7778 / 1.3334 ≈ 1.33, so widths grow
		// by about a third.
		float fScale = (float)Screen.width / Screen.height / fDefaultScreen;

		Vector3 currentPos = gameObject.transform.position;
		Vector3 currentScale = gameObject.transform.localScale;

		if (_bAdjustSizeAccordingToScreenOnlyInX) {
			currentScale.x *= fScale;
			gameObject.transform.localScale = currentScale;
		}

		if (_bAdjustSizeAccordingToScreen) {
			currentScale.x *= fScale;
			currentScale.y *= fScale;
			gameObject.transform.localScale = currentScale;
		}

		if (_bAdjustPositionAccordingToScreen) {
			currentPos.x *= fScale;
			gameObject.transform.position = currentPos;
		}
	}

}
