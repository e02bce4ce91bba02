/*
 * Waits half a second, then loads the Menu scene asynchronously and waits for the load to finish.
 */
using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour {

	IEnumerator Start () {
		yield return new WaitForSeconds(0.5f);
		AsyncOperation async = Application.LoadLevelAsync("Menu");
		yield return async;
	}
}
