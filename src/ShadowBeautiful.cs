using UnityEngine;

public class ShadowBeautiful : MonoBehaviour {

	private const float SPEED = 1f;

	private SpriteRenderer sRenderer;
	private float speed = SPEED;

	// Use this for initialization
	void Start () {
		sRenderer = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		Color col = sRenderer.color;
		// Alpha pulses between 0.3 and 1. On the frame where the direction flips, alpha stays the
		// same.
		if (col.a + speed * Time.deltaTime > 1)
			speed = -SPEED;
		else if (col.a + speed * Time.deltaTime < 0.3)
			speed = SPEED;
		else
			col.a += speed * Time.deltaTime;
		sRenderer.color = col;
	}
}
