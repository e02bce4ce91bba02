/*
 * When an object tagged Player collides, spawns one particle object at each contact point at z -5,
 * then calls Buttons.DoVibration(100).
 */
using UnityEngine;

public class ContactManager : MonoBehaviour {

	public GameObject particle;

	void OnCollisionEnter2D(Collision2D coll)
	{
		if(coll.transform.tag.Equals("Player"))
		{
			foreach (ContactPoint2D c in coll.contacts)
			{
				GameObject g = Instantiate(particle)as GameObject;
				g.transform.position = new Vector3(c.point.x, c.point.y, -5f);
			}
			Buttons.DoVibration(100);
		}
	}

}
