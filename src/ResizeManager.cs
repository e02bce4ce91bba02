/*
 * Scales this object's y by the background's y scale. It runs in Start, after CameraSize has
 * scaled the background in Awake.
 */
using UnityEngine;

public class ResizeManager : MonoBehaviour {

	public GameObject background;

	// Use this for initialization
	void Start () {
		Vector3 pos = transform.position;
		transform.position = new Vector3(pos.x, pos.y*background.transform.localScale.y, pos.z);
	}
}
