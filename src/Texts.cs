/// <summary>
/// The values that the settings scenes show, in the order of the word lists in Texts.
/// </summary>
public enum Places {
	Easy, Medium, Hard, Cosmos, Football, Hockey, Slow, Fast
}

public class Texts {

	static string[] english = {"Easy", "Medium", "Hard", "Cosmos", "Football", "Hockey", "Slow", "Fast"};
	static string[] russian = {"Легко", "Средне", "Сложно", "Космос", "Футбол", "Хоккей", "Медленно", "Быстро"};
	static string[] spanish = {"Fácil", "Medio", "Difícil", "Cosmos", "Fútbol", "Hockey", "Lento", "Rápido"};
	static string[] french = {"Facile", "Moyen", "Difficile", "Cosmos", "Football", "Hockey", "Lent", "Rapide"};

	/// <summary>
	/// The word for the value in Settings.language; English for any language without its own.
	/// </summary>
	public static string GetText(Places place) {
		switch (Settings.language) {
		case Language.Russian: return russian[(int)place];
		case Language.Spanish: return spanish[(int)place];
		case Language.French: return french[(int)place];
		default: return english[(int)place];
		}
	}
}
