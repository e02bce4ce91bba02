/*
 * Turns a sprite into a touch button by raycasting from the main camera every frame. Update
 * records the pressed object in prevBtn. MouseDown gives it the pressed look, and ResetButtons
 * restores it when the finger slides off. A release over the same object runs MouseUp, which picks
 * an action by the object's tag: loading a scene, changing Settings, toggling Pause or opening a
 * link. The static stop flag makes every button ignore input while an overlay panel is up.
 */
using UnityEngine;

public class Buttons : MonoBehaviour {

	private const float DOWN_SIZE = 0.95f;
	/// <summary>
	/// Static, so one assignment freezes all buttons at once; Menu and the settings and help cases
	/// in MouseUp set it to true.
	/// </summary>
	public static bool stop = false;

	private Ray ray;
	private RaycastHit raycastHit;
	public Sprite up;
	public Sprite down;
	public Sprite lUp, lDown;
	private SpriteRenderer sRenderer;
	/// <summary>
	/// Transform hit on press; the release must hit this same transform for the click to count.
	/// </summary>
	private Transform prevBtn;

	private bool btn;

	/// <summary>
	/// Original x scales of the img and text children, read in Start so the pressed look can shrink
	/// them and restore them exactly.
	/// </summary>
	private float scaleText;
	private float scaleImg;

	// Use this for initialization
	void Start () {
		sRenderer = GetComponent<SpriteRenderer>();

		// FindChild gives null for a missing child, so buttons without an img or text child still
		// work.
		Transform child = transform.FindChild("img");
		if (child) {
			scaleImg = child.localScale.x;
		}
		child = transform.FindChild("text");
		if (child) {
			scaleText = child.localScale.x;
		}
	}

	/// <summary>
	/// Returns at once when vibration is off in Settings; otherwise calls the static Vibrate method
	/// of that Java class with length.
	/// </summary>
	public static void DoVibration(long length) {
		if (!Settings.vibration)
			return;
		using (AndroidJavaClass jc = new AndroidJavaClass("com.my.scripts.Vibration")) {
			jc.CallStatic("Vibrate", length);
		}
	}
	
	void MouseDown() {
		// The three icon tags only tint gray. Every other button swaps to the down sprite and
		// shrinks img and text to 95% at alpha 0.8, so scale 2 becomes 1.9.
		switch (tag) {
		case "AirHockeyButton": GetComponent<SpriteRenderer>().color = Color.gray; return;
		case "JellyButton": GetComponent<SpriteRenderer>().color = Color.gray; return;
		case "CubesButton": GetComponent<SpriteRenderer>().color = Color.gray; return;
		default:
			if (sRenderer) {				
				sRenderer.sprite = down;
			}

			Transform child = transform.FindChild("img");
			if (child) {
				child.localScale = new Vector3(scaleImg*DOWN_SIZE,scaleImg*DOWN_SIZE,1);
				SpriteRenderer spr = child.GetComponent<SpriteRenderer>();
				Color col = spr.color;
				spr.color = new Color(col.r, col.g, col.b, 0.8f);
			}
			child = transform.FindChild("text");
			if (child) {
				child.localScale = new Vector3(scaleText*DOWN_SIZE,scaleText*DOWN_SIZE,1);
				TextMesh text = child.GetComponent<TextMesh>();
				Color col = text.color;
				text.color = new Color(col.r, col.g, col.b, 0.8f);
			}
			break;
		}
	}

	void MouseUp() {
		// The pressed look is undone before the action runs, because several cases load another
		// scene.
		ResetButtons();
		
		switch (tag) {
		case "Menu_Start1":
			Settings.vsBot = true;
			Application.LoadLevel("SettingsOne"); break;
		case "Menu_Start2":
			Settings.vsBot = false;
			Application.LoadLevel("SettingsTwo"); break;
		case "Menu_Settings":
			stop = true;
			// objects[0] is the panel this button opens; stop stays true, so buttons behind the
			// panel ignore touches.
			GetComponent<MyObjects>().objects[0].SetActive(true);
			break;
		case "Menu_Help":
			AdSDK.ShowIntersisialAd();
			stop = true;
			GetComponent<MyObjects>().objects[0].SetActive(true);
			break;
		case "Settings_Back_Button": Application.LoadLevel("Menu"); break;
		case "Settings_Forward_Football": Settings.table = Settings.Table.Football; Application.LoadLevel("Game"); break;
		case "Settings_Forward_Button": Application.LoadLevel("Game"); break;
		case "Settings_Forward_Hockey": Settings.table = Settings.Table.Hockey; Application.LoadLevel("Game"); break;
		case "Settings_Forward_AirHockey": Settings.table = Settings.Table.Cosmos; Application.LoadLevel("Game"); break;
		case "Settings_Change": transform.GetComponent<Change>().ChangeValue(); break;
		case "Game_Pause_Resume": Pause.pause = false; break;
		case "Game_Pause_Exit": Application.LoadLevel("Menu"); break;
		case "Game_Pause":
			// Toggles the flag and copies the current scores into ResultScore before showing the
			// pause panel.
			Pause.pause = !Pause.pause;
			ResultScore.savedBot = Score.bot;
			ResultScore.savedTop = Score.top;
			GetComponent<Pause>().pauseObject.SetActive(true);
			// Every third pause press shows an interstitial through AdSDK and restarts the count:
			// presses 1 and 2 do nothing extra, press 3 shows the ad.
			Settings.pauseInGameCount ++;
			if(Settings.pauseInGameCount == 3)
			{
				AdSDK.ShowIntersisialAd();
				Settings.pauseInGameCount = 0;
			}
			break;
		case "Menu_VK": Application.OpenURL("https://vk.com/mirivo"); break;
		case "Menu_FB": Application.OpenURL("https://www.facebook.com/groups/mirivo"); break;
		// The icon tags send an AdSDK event before opening their store page.
		case "AirHockeyButton": AdSDK.SendEvent("ICON_CLICK_COSMICAIRHOCKEY"); Application.OpenURL("https://play.google.com/store/apps/details?id=air.hockey.glow"); break;
		case "JellyButton": AdSDK.SendEvent("ICON_CLICK_JELLYMONSTER"); Application.OpenURL("https://play.google.com/store/apps/details?id=jelly.monster.adventure"); break;
		case "CubesButton": AdSDK.SendEvent("ICON_CLICK_CUBESMONSTERS"); Application.OpenURL("https://play.google.com/store/apps/details?id=cubes.monsters.horror"); break;
		case "Menu_Shop": Application.LoadLevel("Shop"); break;
		default: break;
		}
	}
	
	void ResetButtons() {
		switch (tag) {
		case "AirHockeyButton": GetComponent<SpriteRenderer>().color = Color.white; return;
		case "JellyButton": GetComponent<SpriteRenderer>().color = Color.white; return;
		case "CubesButton": GetComponent<SpriteRenderer>().color = Color.white; return;
		default:
			if (sRenderer) {				
				sRenderer.sprite = up;
			}
			
			Transform child = transform.FindChild("img");
			if (child) {
				child.localScale = new Vector3(scaleImg,scaleImg,1);
				SpriteRenderer spr = child.GetComponent<SpriteRenderer>();
				Color col = spr.color;
				spr.color = new Color(col.r, col.g, col.b, 1);
			}
			child = transform.FindChild("text");
			if (child) {
				child.localScale = new Vector3(scaleText,scaleText,1);
				TextMesh text = child.GetComponent<TextMesh>();
				Color col = text.color;
				text.color = new Color(col.r, col.g, col.b, 1);
			}
			break;
		}
	}
		
	void Update () {
		if (stop)
			return;
		// Two or more touches are ignored, so multi-finger input never clicks. The ray reaches 100
		// units and only hits 3D colliders, so the button needs one.
		if (Input.GetMouseButtonDown(0) && Input.touchCount < 2) {
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out raycastHit, 100)) {
				if (raycastHit.transform == transform) {
					prevBtn = raycastHit.transform;
					MouseDown();
				}
			}
		}
		// A release over the pressed object fires MouseUp. A release anywhere else cancels the
		// press. Either way prevBtn is cleared.
		if (Input.GetMouseButtonUp(0) && Input.touchCount < 2 && prevBtn) {
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out raycastHit, 100) && prevBtn == raycastHit.transform && prevBtn == transform) {
				prevBtn = null;
				MouseUp();
			}
			else {
				ResetButtons();
				prevBtn = null;
			}
		}
		// While the finger is held, the look follows it: pressed over the button, reset when
		// dragged off, and pressed again when it slides back on.
		if (Input.GetMouseButton(0) && Input.touchCount < 2 && prevBtn) {
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out raycastHit, 100) && prevBtn == raycastHit.transform && prevBtn == transform) {
				MouseDown();
			}
			else {
				ResetButtons();
			}
		}
	}
	
}
