using UnityEngine;

public class MyObjects : MonoBehaviour {

	/// <summary>
	/// The panels that this object's button opens.
	/// </summary>
	public GameObject[] objects;
}
