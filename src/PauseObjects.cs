/*
 * Freezes and restores a Rigidbody2D for Pause, and moves the body back to a start spot. DoPause
 * stores the velocity and makes the body kinematic; DoContinue puts both back. ResetPos either
 * jumps at once or runs MoveWithFade, which re-invokes itself each frame. The body fades out over
 * 0.5 s, then sits at newPos and fades in until t reaches 1.
 */
using UnityEngine;

public class PauseObjects : MonoBehaviour {
	
	Vector2 velocity;
	Vector2 newPos;
	
	Rigidbody2D body;
	SpriteRenderer sRend;
	bool paused;
	float t;

	void Start () {
		body = GetComponent<Rigidbody2D>();
		paused = false;
		sRend = GetComponent<SpriteRenderer>();
	}

	/// <summary>
	/// The paused field stops a second pause from overwriting the saved velocity with zero.
	/// </summary>
	public void DoPause () {
		if (paused) return;
		paused = true;
		velocity = body.velocity;
		body.velocity = Vector3.zero;
		body.isKinematic = true;
	}

	public void DoContinue () {
		paused = false;
		// Unity's overloaded == treats a destroyed object as null, so calls on a destroyed object
		// stop here.
		if (this == null)
			return;
		body.isKinematic = false;
		body.velocity = velocity;
	}
	
	public void ResetPos(Vector2 newPos, bool withFade) {
		this.newPos = newPos;
		t = 0;
		if (withFade) {
			MoveWithFade();
		}
		else {
			if (this == null) 
				return;
			transform.position = newPos;
			rigidbody2D.velocity = Vector2.zero;
			// The saved velocity is cleared as well, so a later DoContinue does not relaunch the
			// body.
			velocity = Vector2.zero;
			CoverMouse cov = GetComponent<CoverMouse>();
			// Controllers on the same object get the new spot as their position too.
			if (cov) 
				cov.SetPosition(newPos);
			CoverMouseBot cov2 = GetComponent<CoverMouseBot>();
			if (cov2) 
				cov2.SetPosition(newPos);
			sRend.color = Color.white;
		}
	}

	void MoveWithFade() {
		t += Time.deltaTime;
		if (t > 0.5f) {
			// The stored velocity is cleared for the same reason as in the instant reset.
			velocity = Vector2.zero;
			if (t < 1f) {
				transform.position = newPos;
				// Fade-in alpha is t×2−1, so t = 0.75 gives 0.5.
				sRend.color = new Color(1, 1, 1, t*2-1);
				Invoke("MoveWithFade", Time.deltaTime);
			}
			else {
				CoverMouse cov = GetComponent<CoverMouse>();
				if (cov) cov.SetPosition(newPos);
				CoverMouseBot cov2 = GetComponent<CoverMouseBot>();
				if (cov2) cov2.SetPosition(newPos);
				sRend.color = Color.white;
			}
		}
		else {
			sRend.color = new Color(1, 1, 1, 1-t*2);
			Invoke("MoveWithFade", Time.deltaTime);
		}
	}
}
