/*
 * Stores the latest awakened instance in inst so other code can show the win or lose popup by
 * activating it.
 */
using UnityEngine;

public class EndEvent : MonoBehaviour {

	public static EndEvent inst = null;

	public GameObject popapWin;
	public GameObject popapLose;

	void Awake() {
		inst = this;
	}
	
	public void WinEvent () {
		popapWin.SetActive(true);
	}

	public void LoseEvent () {
		popapLose.SetActive(true);
	}
}
