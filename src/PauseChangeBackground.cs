/*
 * When enabled, picks the background for the current table by its enum index. It then hides each
 * object in hideObjects and shows each one in showObjects, in that order.
 */
using UnityEngine;

public class PauseChangeBackground : MonoBehaviour {

	public GameObject objectBackground;
	public Sprite[] newBackground;

	public GameObject[] hideObjects;
	public GameObject[] showObjects;

	void OnEnable() {
		objectBackground.GetComponent<SpriteRenderer>().sprite = newBackground[(int)Settings.table];
		for (int i=0; i<hideObjects.Length; i++) {
			hideObjects[i].SetActive(false);
		}
		for (int i=0; i<showObjects.Length; i++) {
			showObjects[i].SetActive(true);
		}
	}
}
