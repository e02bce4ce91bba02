/*
 * Loads the Menu scene whenever the Escape key is pressed.
 */
using UnityEngine;

public class BackToMenu : MonoBehaviour {

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.LoadLevel("Menu");
		}
	}
}
