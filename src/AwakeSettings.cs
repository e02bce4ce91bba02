/*
 * Applies the table chosen in Settings when the object wakes. Awake runs the empty Init and then
 * AcceptSettings, which uses one index to pick from five parallel sprite arrays.
 */
using UnityEngine;

public class AwakeSettings : MonoBehaviour {

	public SpriteRenderer tableSprite;
	public SpriteRenderer puckSprite;
	public SpriteRenderer shadowSprite;
	public SpriteRenderer frameSprite;
	public SpriteRenderer backgroundSprite;
	public Sprite[] tables;
	public Sprite[] pucks;
	public Sprite[] shadows;
	public Sprite[] frames;
	public Sprite[] backgrounds;

	const float zero = 0.001f;

	void Init () {
	}

	void AcceptSettings() {
		// The Table enum value is the index, so each array must list its sprites in the enum's
		// order and hold an entry at every value.
		int num = (int)Settings.table;
		tableSprite.sprite = tables[num];
		puckSprite.sprite = pucks[num];
		shadowSprite.sprite = shadows[num];
		frameSprite.sprite = frames[num];
		backgroundSprite.sprite = backgrounds[num];
	}

	void StartInst(Transform obj, float x, float y, float w, float h) {
		obj.localPosition = new Vector3(x,y,0);
		obj.GetComponent<BoxCollider>().size = new Vector3(w,h,1);
	}

	void Awake () {
		Init();
		AcceptSettings();
	}
}
