using UnityEngine;

public class Score : MonoBehaviour {

	public static int bot;
	public static int top;

	/// <summary>
	/// Resets the static score when the Game scene loads, as Pause and Puck reset theirs, so that a
	/// match left through the pause panel does not carry its score into the next.
	/// </summary>
	void Awake () {
		ResetScore();
	}

	public static void ResetScore() {
		bot = 0;
		top = 0;
	}
}
