using UnityEngine;

public enum Language {
	English, Russian, Spanish, French
}

/// <summary>
/// The player's choices and the game's counters, shared by every scene.
/// </summary>
public class Settings {

	/// <summary>
	/// The sprite and colour arrays are indexed by Table, Constants.PUCK_SPEEDS by Speed and the
	/// bot's speeds by Difficult, so the order of their values must stay.
	/// </summary>
	public enum Table {
		Cosmos, Football, Hockey
	}
	public enum Difficult {
		Easy, Medium, Hard
	}
	public enum Speed {
		Slow, Medium, Fast
	}

	public static Table table = Table.Cosmos;
	public static Difficult difficult = Difficult.Medium;
	public static Speed speed = Speed.Medium;
	public static bool vsBot = false;
	public static bool vibration = true;
	public static Language language = DeviceLanguage();
	/// <summary>
	/// Goals that win a match.
	/// </summary>
	public static int maxScore = 7;
	public static int gamesCount = 0;
	public static int pauseInGameCount = 0;

	static Language DeviceLanguage() {
		switch (Application.systemLanguage) {
		case SystemLanguage.Russian: return Language.Russian;
		case SystemLanguage.Spanish: return Language.Spanish;
		case SystemLanguage.French: return Language.French;
		default: return Language.English;
		}
	}
}
