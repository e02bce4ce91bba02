/*
 * Runs the settings screen's arrow buttons. Each instance is bound to one setting (difficulty,
 * table skin or puck speed) and one direction. On a Settings_Change tap, Buttons calls
 * ChangeValue. That steps the static Settings value around a three-item cycle and then rewrites
 * the label through Texts.GetText.
 */
using UnityEngine;

public class Change : MonoBehaviour {

	public enum TypeChange {
		Difficult, Skin, Speed
	}
	public enum TypeButton {
		Left, Right, One
	}

	public TypeChange type;
	public TextMesh txtMesh;
	/// <summary>
	/// One buttons only show their label; ChangeValue ignores them.
	/// </summary>
	public TypeButton typeButton = TypeButton.One;

	void Start () {
		UpdateText();
	}

	void UpdateText() {
		switch (type) {
		case TypeChange.Difficult:
			// With txtMesh unset nothing is displayed, so a button without a label still works.
			if (txtMesh != null) {
				switch (Settings.difficult) {
				case Settings.Difficult.Easy: txtMesh.text = Texts.GetText(Places.Easy); break;
				case Settings.Difficult.Medium: txtMesh.text = Texts.GetText(Places.Medium); break;
				case Settings.Difficult.Hard: txtMesh.text = Texts.GetText(Places.Hard); break;
				}
			}
			break;
		case TypeChange.Skin:
			if (txtMesh != null) {
				switch (Settings.table) {
				case Settings.Table.Cosmos: txtMesh.text = Texts.GetText(Places.Cosmos); break;
				case Settings.Table.Football: txtMesh.text = Texts.GetText(Places.Football); break;
				case Settings.Table.Hockey: txtMesh.text = Texts.GetText(Places.Hockey); break;
				}
			}
			break;
		case TypeChange.Speed:
			if (txtMesh != null) {
				switch (Settings.speed) {
				case Settings.Speed.Slow: txtMesh.text = Texts.GetText(Places.Slow); break;
				// Medium speed reuses the Medium difficulty text.
				case Settings.Speed.Medium: txtMesh.text = Texts.GetText(Places.Medium); break;
				case Settings.Speed.Fast: txtMesh.text = Texts.GetText(Places.Fast); break;
				}
			}
			break;
		default:break;
		}
	}

	public void ChangeValue() {
		switch (typeButton) {
		case TypeButton.Left: ChangeLeft(); break;
		case TypeButton.Right: ChangeRight(); break;
		}
	}
	
	/// <summary>
	/// Cycles forward with wrap-around: Easy→Medium→Hard→Easy, Cosmos→Football→Hockey→Cosmos,
	/// Slow→Medium→Fast→Slow. A value outside these leaves the setting unchanged.
	/// </summary>
	void ChangeRight() {
		switch (type) {
		case TypeChange.Difficult: 
			if (Settings.difficult == Settings.Difficult.Medium)
				Settings.difficult = Settings.Difficult.Hard; 
			else if (Settings.difficult == Settings.Difficult.Easy) Settings.difficult = Settings.Difficult.Medium; 
			else if (Settings.difficult == Settings.Difficult.Hard) Settings.difficult = Settings.Difficult.Easy; 
			else break;
			break;
		case TypeChange.Skin: 
			if (Settings.table == Settings.Table.Football)
				Settings.table = Settings.Table.Hockey;
			else if (Settings.table == Settings.Table.Cosmos) Settings.table = Settings.Table.Football; 
			else if (Settings.table == Settings.Table.Hockey) Settings.table = Settings.Table.Cosmos; 
			else break;
			break;
		case TypeChange.Speed: 
			if (Settings.speed == Settings.Speed.Fast) 
				Settings.speed = Settings.Speed.Slow; 
			else if (Settings.speed == Settings.Speed.Medium) Settings.speed = Settings.Speed.Fast; 
			else if (Settings.speed == Settings.Speed.Slow) Settings.speed = Settings.Speed.Medium; 
			else break;
			break;
		default:break;
		}
		UpdateText();
	}
	
	/// <summary>
	/// Exact reverse of ChangeRight: Hard→Medium→Easy→Hard, Football→Cosmos→Hockey→Football,
	/// Fast→Medium→Slow→Fast.
	/// </summary>
	void ChangeLeft() {
		switch (type) {
		case TypeChange.Difficult: 
			if (Settings.difficult == Settings.Difficult.Medium) 
				Settings.difficult = Settings.Difficult.Easy; 
			else if (Settings.difficult == Settings.Difficult.Hard) Settings.difficult = Settings.Difficult.Medium; 
			else if (Settings.difficult == Settings.Difficult.Easy) Settings.difficult = Settings.Difficult.Hard; 
			else break;
			break;
		case TypeChange.Skin: 
			if (Settings.table == Settings.Table.Football) 
				Settings.table = Settings.Table.Cosmos; 
			else if (Settings.table == Settings.Table.Cosmos) Settings.table = Settings.Table.Hockey; 
			else if (Settings.table == Settings.Table.Hockey) Settings.table = Settings.Table.Football; 
			else break;
			break;
		case TypeChange.Speed: 
			if (Settings.speed == Settings.Speed.Fast) 
				Settings.speed = Settings.Speed.Medium; 
			else if (Settings.speed == Settings.Speed.Slow) Settings.speed = Settings.Speed.Fast; 
			else if (Settings.speed == Settings.Speed.Medium) Settings.speed = Settings.Speed.Slow; 
			else break;
			break;
		default:break;
		}
		// The label is refreshed after each step, so the wrap-around shows at once.
		UpdateText();
	}
}
