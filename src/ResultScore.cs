using UnityEngine;

public class ResultScore : MonoBehaviour {

	/// <summary>
	/// Copied by GoalEvent and Buttons before the score is reset or the pause panel is shown.
	/// </summary>
	public static int savedBot;
	public static int savedTop;

	/// <summary>
	/// Each time its popup or panel is shown it writes the saved score, bottom player's first.
	/// </summary>
	void OnEnable () {
		GetComponent<TextMesh>().text = savedBot + " : " + savedTop;
	}
}
