/*
 * On Escape, invokes this button's click unless any object in other is active.
 */
using UnityEngine;

public class EscapeUI : MonoBehaviour {

	public GameObject[] other;

	private UnityEngine.UI.Button btn;
	void Start()
	{
		btn = GetComponent<UnityEngine.UI.Button>();
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			bool b = true;
			foreach(GameObject g in other)
			{
				if(g.activeSelf)
				{
					b = false;
					break;
				}
			}
			if(b)
				btn.onClick.Invoke();
		}
	}
}
