/*
 * Holds the game-wide pause flag. Setting pause calls DoPause or DoContinue on each of the latest
 * instance's objects, so that instance must wake before anything sets the flag. Escape pauses
 * unless the pause panel is already showing.
 */
using UnityEngine;

public class Pause : MonoBehaviour {

	public PauseObjects[] objects;
	public GameObject pauseObject;

	void Awake () {
		inst = this;
		// Writes the field directly, bypassing the setter, so no PauseObjects are notified.
		_pause = false;
	}

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape) && !pauseObject.activeSelf) {
			Pause.pause = true;
			pauseObject.SetActive(true);
		}
	}

	private static Pause inst = null;

	private static bool _pause;
	public static bool pause {
		get {
			return _pause;
		}
		set {
			_pause = value;
			if (value) {
				foreach (PauseObjects obj in inst.objects) {
					obj.DoPause();
				}
			}
			else {
				foreach (PauseObjects obj in inst.objects) {
					obj.DoContinue();
				}
			}
		}
	}
}
