/*
 * Drags a circular body with one claimed touch and keeps it inside the content object's box
 * collider. A touch claims the body when it begins over content. Moves of that finger set the
 * target position. Update clamps the target, and FixedUpdate moves the rigidbody there.
 * SetPosition also feeds that target, so its values get clamped too. Both Update and FixedUpdate
 * stop while Pause.pause is set.
 */
using UnityEngine;

public class CoverMouse : MonoBehaviour {

	public GameObject content;
	private Vector2 position;
	private Vector2 center, size;
	public bool top;
	private float radius;

	/// <summary>
	/// Holds the fingerId that owns the body, or -1 when no finger does.
	/// </summary>
	private int myTouch;

	public void SetPosition(Vector2 vector)
	{
		position = vector;
	}

	void Start()
	{
		myTouch = -1;
		// Center and size are read once here, so later moves or resizes of content are not seen.
		center = new Vector2(content.transform.position.x, content.transform.position.y);
		size = content.GetComponent<BoxCollider2D>().size;
		position = rigidbody2D.position;
		radius = GetComponent<CircleCollider2D>().radius;

		if(Settings.vsBot && top)
		{
			enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		foreach (Touch touch in Input.touches)
		{
			switch(touch.phase)
			{
			case TouchPhase.Began:
				if(myTouch == -1)
				{
					Ray cameraRay = Camera.main.ScreenPointToRay(touch.position);
					if(Physics.Raycast(cameraRay))
					{
						// A 3D hit exits Update entirely, so later touches and the clamp are
						// skipped this frame.
						return;
					}

					Vector2 origin = new Vector2(cameraRay.origin.x, cameraRay.origin.y);
					Vector2 direction = new Vector2(cameraRay.direction.x, cameraRay.direction.y);
					RaycastHit2D[] hits = Physics2D.RaycastAll(origin, direction);
					foreach(RaycastHit2D hit in hits)
					{
						if(hit.collider != null && hit.transform.gameObject == content)
						{
							myTouch = touch.fingerId;
							break;
						}
					}
				}
				break;
			case TouchPhase.Canceled:
			case TouchPhase.Ended:
				if(touch.fingerId == myTouch)
				{
					myTouch = -1;
				}
				break;
			// Moved and Stationary phases land here.
			default:
				
				if(Pause.pause)return;

				if(touch.fingerId == myTouch)
				{
					position = Camera.main.ScreenToWorldPoint(touch.position);
				}
				break;
			}
		}

		if(Pause.pause)return;

		// Keeps the whole circle inside the box. For example, center.x 0, size.x 4 and radius 0.5
		// give x in [-1.5, 1.5].
		if (position.x > center.x + size.x/2 - radius) position.x = center.x + size.x/2 - radius;  
		if (position.x < center.x - size.x/2 + radius) position.x = center.x - size.x/2 + radius; 
		if (position.y > center.y + size.y/2 - radius) position.y = center.y + size.y/2 -radius;
		if (position.y < center.y - size.y/2 + radius) position.y = center.y - size.y/2 +radius;
	
	}
	
	void FixedUpdate()
	{
		if(Pause.pause)return;
		rigidbody2D.MovePosition(position);
	}
}
