/*
 * When enabled, pauses play and runs its animation. After one second it unpauses and hides itself,
 * and disabling clears Buttons.stop.
 */
using UnityEngine;

public class GoalShow : MonoBehaviour {

	void OnEnable()
	{
		Pause.pause = true;
		animation.Play();
		Invoke("Continue", 1.0f);
	}

	void OnDisable()
	{
		Buttons.stop = false;
	}

	void Continue()
	{
		Pause.pause = false;
		gameObject.SetActive(false);
	}
}
