/*
 * Fades a help line as its scrolling parent nears the edges. The line's y is the parent's y minus
 * number × 0.25. Below -2.7 or above 1.8, alpha falls linearly to 0 over 0.3 units, so at y =
 * -2.85 the alpha is 0.5.
 */
using UnityEngine;

public class HideTextManager : MonoBehaviour {

	private const float topHide = 1.8f;
	private const float bottomHide = -2.7f;

	public float number;

	private TextMesh mesh;

	void Start () {
		mesh = GetComponent<TextMesh>();
		mesh.text += " " + number + " ";
		SetNewPos(transform.parent.position.y);
	}

	public void SetNewPos(float y) {
		y -= number*Constants.sizeHelpStr;
		if (y < bottomHide) 
			mesh.color = new Color(mesh.color.r, mesh.color.g, mesh.color.b, Mathf.Max((y - bottomHide + 0.3f)/0.3f,0));
		else if (y > topHide) 
			mesh.color = new Color(mesh.color.r, mesh.color.g, mesh.color.b, Mathf.Max((topHide + 0.3f - y)/0.3f,0));
		else mesh.color = new Color(mesh.color.r, mesh.color.g, mesh.color.b, 1);
	}
}
