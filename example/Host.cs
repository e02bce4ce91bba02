using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: it starts the splash scene, feeds the typed input to the engine a frame at a
/// time and prints what the screen shows.
/// </summary>
public static class Host {

	static List<Touch> held;
	static GameObject pressed;

	public static void Main() {
		Run(Console.In);
	}

	public static void Run(TextReader input) {
		held = new List<Touch>();
		Input.touches = new Touch[0];
		Engine.buildScene = Scenes.Build;
		Engine.LoadLevel("Splash");
		string line;
		while ((line = input.ReadLine()) != null) {
			try {
				Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			catch (KeyNotFoundException e) {
				Console.WriteLine(e.Message);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
				Console.WriteLine("cannot read: " + line);
			}
		}
	}

	static void Do(string[] w) {
		if (w.Length == 0)
			return;
		switch (w[0]) {
		case "tap": Mouse(w, true); Mouse(w, false); Engine.Frame(); break;
		case "down": Mouse(w, true); break;
		case "up": Mouse(w, false); break;
		case "touch": Touch(int.Parse(w[1]), Enum.Parse<TouchPhase>(w[2], true), At(w[3], w[4])); break;
		case "key":
			Input.keyDown = Enum.Parse<KeyCode>(w[1], true);
			Engine.Frame();
			Input.keyDown = KeyCode.None;
			break;
		case "wait":
			for (int i = (int)Math.Round(Number(w[1]) / Time.deltaTime); i > 0; i--)
				Engine.Frame();
			break;
		case "collide": Engine.Collide(Find(w[1]), Find(w[2])); break;
		case "push": Find(w[1]).GetComponent<Rigidbody2D>().velocity = new Vector2(Number(w[2]), Number(w[3])); break;
		case "screen":
			Screen.width = int.Parse(w[1]);
			Screen.height = int.Parse(w[2]);
			break;
		case "look": Look(); break;
		default: throw new FormatException();
		}
	}

	/// <summary>
	/// A press or a release at a named object or at x y in world units (else where the pointer is),
	/// one frame. A release over the pressed object clicks its UI button, as the event system does.
	/// </summary>
	static void Mouse(string[] w, bool down) {
		if (w.Length == 2)
			Input.mousePosition = Camera.main.WorldToScreenPoint(Find(w[1]).transform.position);
		else if (w.Length == 3)
			Input.mousePosition = At(w[1], w[2]);
		Input.mouseDown = Input.mouseHeld = down;
		Input.mouseUp = !down;
		Engine.Frame();
		Input.mouseDown = Input.mouseUp = false;
		RaycastHit hit;
		GameObject under = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100) ? hit.transform.gameObject : null;
		if (down)
			pressed = under;
		else if (under != null && under == pressed && under.GetComponent<UnityEngine.UI.Button>())
			under.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
	}

	/// <summary>
	/// A finger's phase for one frame. A finger stays down, stationary, until its phase is Ended.
	/// </summary>
	static void Touch(int finger, TouchPhase phase, Vector3 at) {
		held.RemoveAll(t => t.fingerId == finger);
		held.Add(new Touch { fingerId = finger, phase = phase, position = at });
		Input.touches = held.ToArray();
		Engine.Frame();
		held.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
		held = held.Select(t => new Touch { fingerId = t.fingerId, phase = TouchPhase.Stationary, position = t.position }).ToList();
		Input.touches = held.ToArray();
	}

	static float Number(string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static Vector3 At(string x, string y) {
		return Camera.main.WorldToScreenPoint(new Vector3(Number(x), Number(y), 0));
	}

	public static GameObject Find(string name) {
		GameObject go = Engine.objects.FirstOrDefault(o => o.name == name);
		if (go == null)
			throw new KeyNotFoundException("no " + name + " in " + Application.loadedLevelName);
		return go;
	}

	/// <summary>
	/// Each visible object: its place, sprite, text or particles, and colour where it is not plain.
	/// </summary>
	static void Look() {
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach (GameObject go in Engine.objects.Where(o => o.activeInHierarchy)) {
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
			TextMesh mesh = go.GetComponent<TextMesh>();
			UnityEngine.UI.Text text = go.GetComponent<UnityEngine.UI.Text>();
			ParticleSystem particles = go.GetComponent<ParticleSystem>();
			if (!sprite && !mesh && !text && !particles)
				continue;
			string line = "  " + go.name + " " + (Vector2)go.transform.position;
			if (sprite)
				line += " sprite " + (sprite.sprite ? sprite.sprite.name : "none") + Tint(sprite.color);
			if (mesh)
				line += " text \"" + mesh.text + "\"" + Tint(mesh.color);
			if (text)
				line += " text \"" + text.text + "\"";
			if (particles)
				line += " particles color " + particles.startColor;
			Console.WriteLine(line);
		}
	}

	static string Tint(Color c) {
		return c.Equals(Color.white) ? "" : " color " + c;
	}
}
