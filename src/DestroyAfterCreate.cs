/*
 * Tints the particle system by the table setting, then destroys its own object after delay
 * seconds.
 */
using UnityEngine;

public class DestroyAfterCreate : MonoBehaviour {

	public float delay = 0.4f;

	Color[] colors = new Color[] {new Color(1,1,1, 0.7058824f), new Color(0.3921569f, 0.3921569f, 0.3921569f,0.7058824f),
		new Color(0.6313726f,0.6156863f,0.07843138f,0.7058824f)};

	void Awake()
	{
		// The int value of Settings.table must be 0, 1 or 2 to index colors.
		GetComponent<ParticleSystem>().startColor = colors[(int)Settings.table];
	}

	// Use this for initialization
	void Start () {
		Invoke("DestroyDelay", delay);
	}

	void DestroyDelay()
	{
		Destroy(gameObject);
	}
}
