using UnityEngine;

public class RateUsCaller : MonoBehaviour {

	/// <summary>
	/// Finished matches.
	/// </summary>
	public static int count = 0;
}
