/*
 * On Escape, shows the exit panel and freezes all Buttons, but only while the exit panel and every
 * object in other are hidden.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	
	public GameObject exit;
	public GameObject[] other;

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			bool res = true;
			foreach (GameObject obj in other) {
				if (obj.activeSelf) {
					res = false;
					break;
				}
			}
			if (!exit.activeSelf && res) {				
				exit.SetActive(true);
				Buttons.stop = true;
			}
		}
	}
}
