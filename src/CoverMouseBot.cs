/*
 * Steers the computer paddle by setting its velocity in FixedUpdate. The target is the puck while
 * the puck lies inside the content BoxCollider2D, narrowed on each side by this paddle's radius.
 * Otherwise the target is the home spot at y = ±6. diffSpeed, indexed by Settings.difficult, sets
 * how fast it moves.
 */
using UnityEngine;

public class CoverMouseBot : MonoBehaviour {
	
	public Transform puck;
	public GameObject content;
	public bool top;

	private const float SLOW = 10f;
	private const float MEDIUM = 15f;
	private const float FAST = 20f;

	private Vector2 position;
	private Vector2 center;
	private Vector2 size;
	private float radius;

	private float[] diffSpeed;
	
	public void SetPosition(Vector2 vector) {
		position = vector;
	}

	// Use this for initialization
	void Start () {
		diffSpeed = new float[] { SLOW, MEDIUM, FAST };

		position = rigidbody2D.position;
		center = new Vector2(content.transform.position.x, content.transform.position.y);
		size = content.GetComponent<BoxCollider2D>().size;
		radius = GetComponent<CircleCollider2D>().radius;
		// In two-player games the component disables itself, so FixedUpdate never runs.
		if (!Settings.vsBot) {
			enabled = false;
			return;
		}
	}

	void FixedUpdate () {
		if (Pause.pause)
			return;
		if (puck.rigidbody2D.position.y > center.y - size.y/2
		    && puck.rigidbody2D.position.y < center.y + size.y/2) {
			if (puck.rigidbody2D.position.x < center.x - size.x/2 + radius
			    || puck.rigidbody2D.position.x > center.x + size.x/2 - radius) {
				position = new Vector2(0, top? Constants.yStartTop: Constants.yStartBot);
			}
			else {
				position = puck.rigidbody2D.position;
			}
		}
		else {
			position = new Vector2(0, top? Constants.yStartTop: Constants.yStartBot);
		}

		// Toward home, speed is proportional to the distance, so the paddle slows as it arrives.
		// Toward the puck, speed is normalized to a fixed magnitude, such as 15 on Medium.
		Vector2 speed = diffSpeed[(int)Settings.difficult] * (position - rigidbody2D.position);
		float dist = Vector2.Distance(Vector2.zero, speed);
		if (!position.Equals(new Vector2(0, top? Constants.yStartTop: Constants.yStartBot))) {
			speed /= dist;
			speed *= diffSpeed[(int)Settings.difficult];
		}

		rigidbody2D.velocity = speed;
	}
}
