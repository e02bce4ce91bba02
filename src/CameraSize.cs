/*
 * Fits the camera and background to the screen against a designed aspect of
 * standartWidth:standartHeight. resize is that aspect times height/width; a 1080×1920 portrait
 * screen gives 2/3 × 1.778 ≈ 1.185. On such a taller screen, the background's y scale (and x,
 * unless monoBackground) grows by 1.185, and so does the orthographic size. On a wider screen the
 * background shrinks instead and resize becomes 1. The two swaps reuse this logic for landscape
 * designs.
 */
using UnityEngine;

public class CameraSize : MonoBehaviour {

	public static float resize;
	public int standartWidth = 2;
	public int standartHeight = 3;
	public bool monoBackground;
	public GameObject background;

	void Awake () {
		float sizeRatio = (float)Screen.height/Screen.width;
		resize = (float)standartWidth/standartHeight*sizeRatio;

		float fakeResize = monoBackground? 1: resize;
		if (standartHeight < standartWidth) {
			float tmpVar = resize;
			resize = fakeResize;
			fakeResize = tmpVar;
		}
		if (sizeRatio > (float)standartHeight/standartWidth) {
			Vector3 v = background.transform.localScale;
			background.transform.localScale = new Vector3(v.x*fakeResize, v.y*resize, v.z);
		}
		else {
			Vector3 v = background.transform.localScale;
			background.transform.localScale = new Vector3(v.x/resize, v.y/fakeResize, v.z);
			resize = 1;
		}
		if (standartHeight < standartWidth) {
			float tmpVar = resize;
			resize = fakeResize;
			fakeResize = tmpVar;
		}
		GetComponent<Camera>().orthographicSize *= resize;
	}
	
}
