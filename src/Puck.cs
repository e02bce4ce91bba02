/*
 * Limits puck speed and enforces the 7-second rule. time counts up above mid and down below it,
 * restarting from 0 when the puck crosses. Past ±7 s the puck is placed at rest on the other half.
 * Counting waits for the first collision after Awake and stops during pause.
 */
using UnityEngine;

public class Puck : MonoBehaviour {

	public static float time;
	public static bool start;

	void Awake () {
		time = 0;
		start = true;
	}
	
	void OnCollisionEnter2D (Collision2D coll) {
		start = false;
	}

	void Update () {
		if (Pause.pause || start)
			return;
		if (Mathf.Abs(time) > 7) {
			if (time > 0) {
				transform.position = new Vector3(0,Constants.yPuckBot,0);
				rigidbody2D.velocity = Vector2.zero;
				time = 0;
			}
			else {
				transform.position = new Vector3(0,Constants.yPuckTop,0);
				rigidbody2D.velocity = Vector2.zero;
				time = 0;
			}
		}
		if (transform.position.y > Constants.mid) {
			if (time < 0)
				time = 0;
			else
				time += Time.deltaTime;
		}
		if (transform.position.y < Constants.mid) {
			if (time > 0)
				time = 0;
			else
				time -= Time.deltaTime;
		}
	}

	void FixedUpdate () {
		float speed = Vector2.Distance(Vector2.zero, rigidbody2D.velocity);
		if (speed > Constants.PUCK_SPEEDS[(int)Settings.speed]) {
			// Scales the velocity down to the limit and keeps its direction, so 60 on Medium
			// becomes 55.
			rigidbody2D.velocity = rigidbody2D.velocity * Constants.PUCK_SPEEDS[(int)Settings.speed] / speed;
		}
	}
}
