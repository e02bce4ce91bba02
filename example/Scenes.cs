/*
 * Builds each scene from code when the engine asks. Build always makes the camera, then a
 * per-scene builder creates objects through Make, gives them named blank sprites, tags, colliders
 * and scripts, and fills the fields those scripts read. Engine.LoadLevel wakes objects only after
 * Build returns, so builders may wire fields in any order. Objects made inactive through Panel get
 * Awake and OnEnable only when something shows them. Depth matters: the stub raycast hits the box
 * with the lowest z, so popups sit at z -1 to -3 and buttons sit 0.1 nearer the camera than
 * whatever they lie on.
 */
using UnityEngine;

/// <summary>
/// The scenes that Application.LoadLevel names, built in code with the objects, tags, children and
/// inspector values that the scripts read. Art is blank sprites that carry only a name.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Same order as Settings.Table. PerTable builds every per-table sprite array in this order, so
	/// index i of each array belongs to table i.
	/// </summary>
	static readonly string[] tables = { "Cosmos", "Football", "Hockey" };

	/// <summary>
	/// Every scene has the camera; the others hold what their scripts read.
	/// </summary>
	public static void Build(string name) {
		// Camera.main is the first active Camera, and every screen-to-world conversion and click
		// raycast goes through it, so each scene needs this one. At z -10 it lies in front of
		// everything else.
		Camera cam = Make("Main Camera", 0, -10, null).AddComponent<Camera>();
		// A name with no case here leaves a scene that holds only the camera.
		switch (name) {
		case "Splash":
			Image(Make("Splash", 0, 0, null), "splash").gameObject.AddComponent<SplashScreen>();
			break;
		case "Menu": Menu(); break;
		case "SettingsOne": SettingsScene(true); break;
		case "SettingsTwo": SettingsScene(false); break;
		case "Game": Game(cam); break;
		case "Shop":
			Image(Make("Shop", 0, 0, null), "shop").gameObject.AddComponent<BackToMenu>();
			break;
		}
	}

	/// <summary>
	/// For a root object localPosition is the world position; under a parent it is an offset, so a
	/// child's z adds to its parent's (a close button at -0.1 on a panel at -1 ends up at -1.1).
	/// </summary>
	static GameObject Make(string name, float x, float y, GameObject parent, float z = 0) {
		GameObject go = new GameObject(name);
		// The truth test uses Object's bool conversion, so a null or destroyed parent gives a root
		// object.
		go.transform.parent = parent ? parent.transform : null;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static SpriteRenderer Image(GameObject go, string sprite) {
		SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
		// The sprite's name is all the art there is, and it is what the host's look command
		// prints.
		renderer.sprite = Blank(sprite);
		return renderer;
	}

	static Sprite Blank(string name) {
		return new Sprite { name = name };
	}

	static Sprite[] PerTable(string prefix) {
		// For the prefix "table" this gives table_Cosmos, table_Football and table_Hockey, in that
		// order.
		return System.Array.ConvertAll(tables, t => Blank(prefix + "_" + t));
	}

	static TextMesh Label(GameObject go, string text) {
		TextMesh mesh = go.AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	static GameObject Panel(string name, float z) {
		GameObject panel = Make(name, 0, 0, null, z);
		// The panel is deactivated before any component is added, so this SetActive sends no
		// OnDisable; its scripts are first woken when something shows it.
		panel.SetActive(false);
		return panel;
	}

	/// <summary>
	/// A button of the Buttons script: tagged with its action, with up and down sprites and a box
	/// for the raycast.
	/// </summary>
	static GameObject Button(string name, string tag, float x, float y, GameObject parent = null) {
		// At z -0.1 the button's box is in front of objects at z 0 for the raycast, which takes
		// the lowest z.
		GameObject go = Make(name, x, y, parent, -0.1f);
		go.tag = tag;
		Image(go, name + "_up");
		// A click counts when it lands within 0.8 units sideways and 0.4 up or down of the
		// button's centre.
		go.AddComponent<BoxCollider>().size = new Vector3(1.6f, 0.8f, 1);
		Buttons buttons = go.AddComponent<Buttons>();
		// The up sprite is the one Image just set, so the button starts drawn up.
		buttons.up = go.GetComponent<SpriteRenderer>().sprite;
		buttons.down = Blank(name + "_down");
		return go;
	}

	/// <summary>
	/// A UI button whose onClick the scene wires to hide a panel or popup and free the buttons
	/// behind it; Escape clicks it through EscapeUI.
	/// </summary>
	static GameObject CloseButton(string name, GameObject panel, float x, float y) {
		// Parented to the panel, so it hides and shows with it, and its box lies 0.1 nearer the
		// camera than the panel's.
		GameObject go = Make(name, x, y, panel, -0.1f);
		Image(go, "close");
		go.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 1);
		go.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(() => {
			panel.SetActive(false);
			Buttons.stop = false;
		});
		go.AddComponent<EscapeUI>().other = new GameObject[0];
		return go;
	}

	static void Menu() {
		Menu menu = Make("Menu", 0, 0, null).AddComponent<Menu>();
		// The image and label are children of the start button, so they move and hide with it.
		GameObject start = Button("Menu_Start1", "Menu_Start1", 0, 3);
		Image(Make("img", -0.5f, 0, start), "bot");
		Label(Make("text", 0.3f, 0, start), "1 player");
		Button("Menu_Start2", "Menu_Start2", 0, 2);
		GameObject settings = Button("Menu_Settings", "Menu_Settings", -1, 1);
		GameObject help = Button("Menu_Help", "Menu_Help", 1, 1);
		Button("Menu_Shop", "Menu_Shop", 0, 0);
		Button("Menu_VK", "Menu_VK", -1, -1);
		Button("Menu_FB", "Menu_FB", 1, -1);
		Button("AirHockeyButton", "AirHockeyButton", -1.8f, -2.5f);
		Button("JellyButton", "JellyButton", 0, -2.5f);
		Button("CubesButton", "CubesButton", 1.8f, -2.5f);

		GameObject settingsPanel = Panel("SettingsPanel", -1);
		Image(settingsPanel, "settings_panel");
		CloseButton("SettingsClose", settingsPanel, 2, 4);
		settings.AddComponent<MyObjects>().objects = new GameObject[] { settingsPanel };

		GameObject helpPanel = Panel("HelpPanel", -1);
		Image(helpPanel, "help_panel");
		helpPanel.AddComponent<HelpManager>().text = Make("HelpText", 0, 3, helpPanel).AddComponent<UnityEngine.UI.Text>();
		GameObject lines = Make("HelpLines", 0, 0, helpPanel);
		foreach (int number in new int[] { 1, 11, 12 })
			Label(Make("Line" + number, 0, -number * Constants.sizeHelpStr, lines), "Rule").gameObject.AddComponent<HideTextManager>().number = number;
		CloseButton("HelpClose", helpPanel, 2, 4);
		help.AddComponent<MyObjects>().objects = new GameObject[] { helpPanel };

		GameObject exit = Panel("ExitDialog", -2);
		Label(exit, "Exit?");
		CloseButton("ExitNo", exit, 0, -1);
		menu.exit = exit;
		// Menu gets the exit dialog separately from the settings and help panels.
		menu.other = new GameObject[] { settingsPanel, helpPanel };
	}

	/// <summary>
	/// SettingsOne is against the computer and also shows its difficulty.
	/// </summary>
	static void SettingsScene(bool vsBot) {
		Make("Escape", 0, 0, null).AddComponent<BackToMenu>();
		float y = 3;
		// Rows go Difficult, Skin, Speed, 1.5 units apart starting from y 3. Without the bot,
		// Difficult is skipped, so Skin takes y 3 and Speed takes y 1.5.
		foreach (Change.TypeChange type in new Change.TypeChange[] { Change.TypeChange.Difficult, Change.TypeChange.Skin, Change.TypeChange.Speed }) {
			if (type == Change.TypeChange.Difficult && !vsBot)
				continue;
			TextMesh value = Label(Make(type + "Value", 0, y, null), "");
			foreach (Change.TypeButton side in new Change.TypeButton[] { Change.TypeButton.Left, Change.TypeButton.Right }) {
				// Each row's left button at x -2 and right button at x 2 share one tag and the
				// row's value label; for example, SkinLeft and SkinRight both write to SkinValue.
				Change change = Button(type.ToString() + side, "Settings_Change", side == Change.TypeButton.Left ? -2 : 2, y).AddComponent<Change>();
				change.type = type;
				change.typeButton = side;
				change.txtMesh = value;
			}
			y -= 1.5f;
		}
		Button("Back", "Settings_Back_Button", -1, -3);
		Button("Forward", "Settings_Forward_Button", 1, -3);
		Button("ForwardAirHockey", "Settings_Forward_AirHockey", -1.8f, -4.2f);
		Button("ForwardFootball", "Settings_Forward_Football", 0, -4.2f);
		Button("ForwardHockey", "Settings_Forward_Hockey", 1.8f, -4.2f);
	}

	/// <summary>
	/// The table: the bottom player's half below y 0, the top one's above, goals at both ends.
	/// </summary>
	static void Game(Camera cam) {
		// An orthographic size of 7.5 shows y from -7.5 to 7.5 around the camera. The zones, 7.5
		// high and centred at ±3.75, split the view into halves, and the nets at ±7.4 sit at its
		// edges.
		cam.orthographicSize = 7.5f;
		GameObject background = Make("Background", 0, 0, null, 5);
		background.AddComponent<SpriteRenderer>();
		cam.gameObject.AddComponent<CameraSize>().background = background;
		Make("Score", 0, 0, null).AddComponent<Score>();

		// The zones are BoxCollider2D, which Physics.Raycast never hits; only Physics2D.RaycastAll
		// finds them, by the point they hold.
		GameObject topZone = Make("TopZone", 0, 3.75f, null, 1);
		topZone.AddComponent<BoxCollider2D>().size = new Vector2(9, 7.5f);
		GameObject bottomZone = Make("BottomZone", 0, -3.75f, null, 1);
		bottomZone.AddComponent<BoxCollider2D>().size = new Vector2(9, 7.5f);

		GameObject particle = Make("Particle", 0, 0, null);
		particle.AddComponent<ParticleSystem>();
		particle.AddComponent<DestroyAfterCreate>();
		// Taken out of the scene at once, so it is never woken or listed; ContactManager gets it
		// as the object to clone.
		Engine.Prefab(particle);

		GameObject puck = Make("Puck", 0, 0, null);
		puck.AddComponent<SpriteRenderer>();
		puck.AddComponent<Rigidbody2D>();
		puck.AddComponent<CircleCollider2D>().radius = 0.4f;
		puck.AddComponent<Puck>();
		puck.AddComponent<ContactManager>().particle = particle;
		PauseObjects puckPause = puck.AddComponent<PauseObjects>();
		PauseObjects top = Paddle("Top", topZone, puck, true);
		PauseObjects bottom = Paddle("Bottom", bottomZone, puck, false);

		// Layers by z, nearest first: frame 2, shadow 3, table 4, background 5.
		AwakeSettings look = Make("Table", 0, 0, null, 4).AddComponent<AwakeSettings>();
		look.tableSprite = look.gameObject.AddComponent<SpriteRenderer>();
		look.puckSprite = puck.GetComponent<SpriteRenderer>();
		look.shadowSprite = Make("Shadow", 0, 0, null, 3).AddComponent<SpriteRenderer>();
		look.shadowSprite.gameObject.AddComponent<ShadowBeautiful>();
		look.frameSprite = Make("Frame", 0, 0, null, 2).AddComponent<SpriteRenderer>();
		look.backgroundSprite = background.GetComponent<SpriteRenderer>();
		look.tables = PerTable("table");
		look.pucks = PerTable("puck");
		look.shadows = PerTable("shadow");
		look.frames = PerTable("frame");
		look.backgrounds = PerTable("background");

		GameObject goal = Panel("GoalPopup", -2);
		Label(goal, "Goal!");
		goal.AddComponent<Animation>();
		goal.AddComponent<GoalShow>();
		// Popup order is YouWin, YouLose, TopWins, BottomWins. EndEvent gets only the first two,
		// while each GoalEvent gets all four.
		GameObject[] results = new GameObject[4];
		string[] names = { "YouWin", "YouLose", "TopWins", "BottomWins" };
		for (int i = 0; i < 4; i++) {
			results[i] = Panel(names[i], -2);
			Image(results[i], names[i]);
			// The label sits on the popup itself because ResultScore reads a TextMesh from its own
			// object when enabled.
			Label(results[i], "");
			results[i].AddComponent<ResultScore>();
			CloseButton(names[i] + "Close", results[i], 2, 4);
		}
		EndEvent end = Make("EndEvent", 0, 0, null).AddComponent<EndEvent>();
		end.popapWin = results[0];
		end.popapLose = results[1];
		// There is one net per end, at y ±7.4, each with the same 3 by 0.4 box; top tells the
		// GoalEvent which end it guards.
		foreach (bool isTop in new bool[] { true, false }) {
			GameObject net = Make(isTop ? "TopGoal" : "BottomGoal", 0, isTop ? 7.4f : -7.4f, null);
			net.AddComponent<BoxCollider2D>().size = new Vector2(3, 0.4f);
			net.AddComponent<ResizeManager>().background = background;
			GoalEvent goalEvent = net.AddComponent<GoalEvent>();
			goalEvent.top = isTop;
			goalEvent.puck = puckPause;
			goalEvent.topClub = top;
			goalEvent.botClub = bottom;
			goalEvent.goal = goal;
			goalEvent.youWin = results[0];
			goalEvent.youLose = results[1];
			goalEvent.topWin = results[2];
			goalEvent.botWin = results[3];
		}

		// At z -3 with a 20 by 20 box, the shown pause panel is nearest the camera and takes every
		// click except those on its own buttons at z -3.1.
		GameObject panel = Panel("PausePanel", -3);
		panel.AddComponent<BoxCollider>().size = new Vector3(20, 20, 1);
		Label(panel, "");
		panel.AddComponent<ResultScore>();
		PauseChangeBackground backdrop = panel.AddComponent<PauseChangeBackground>();
		backdrop.objectBackground = Make("PauseBackground", 0, 0, panel, 0.1f);
		backdrop.objectBackground.AddComponent<SpriteRenderer>();
		backdrop.newBackground = PerTable("pause");
		backdrop.hideObjects = new GameObject[0];
		backdrop.showObjects = new GameObject[0];
		// Resume is both a Buttons button and a UI Button, so a press and release over it also
		// hides the panel.
		Button("Resume", "Game_Pause_Resume", 0, 1, panel).AddComponent<UnityEngine.UI.Button>().onClick.AddListener(() => panel.SetActive(false));
		Button("Exit", "Game_Pause_Exit", 0, -1, panel);
		// The pause button at 3, 7 lies outside the panel, so while the panel is shown its larger,
		// nearer box takes clicks there instead.
		Pause pause = Button("PauseButton", "Game_Pause", 3, 7).AddComponent<Pause>();
		pause.objects = new PauseObjects[] { puckPause, top, bottom };
		pause.pauseObject = panel;
	}

	static PauseObjects Paddle(string name, GameObject zone, GameObject puck, bool top) {
		// The start height comes from Constants by end, and both paddles are tagged Player.
		GameObject paddle = Make(name, 0, top ? Constants.yStartTop : Constants.yStartBot, null);
		paddle.tag = "Player";
		Image(paddle, "paddle");
		paddle.AddComponent<Rigidbody2D>();
		paddle.AddComponent<CircleCollider2D>().radius = 0.6f;
		CoverMouse cover = paddle.AddComponent<CoverMouse>();
		cover.content = zone;
		cover.top = top;
		// Only the top paddle gets CoverMouseBot, which is given the puck's transform and the top
		// zone.
		if (top) {
			CoverMouseBot bot = paddle.AddComponent<CoverMouseBot>();
			bot.puck = puck.transform;
			bot.content = zone;
			bot.top = true;
		}
		// The returned PauseObjects is what GoalEvent and Pause get for this paddle.
		return paddle.AddComponent<PauseObjects>();
	}
}
