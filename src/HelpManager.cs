/*
 * Fills a UI Text with the game's rules in the language chosen in Settings, once in Awake.
 * Russian, Spanish and French each have their own text, and any other language falls back to
 * English. Every version states the 7-second limit that Puck enforces by moving the puck to the
 * other half.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpManager : MonoBehaviour {

	public Text text;

	void Awake () {
		string str;
		switch (Settings.language) {
		case Language.Russian: 
			// Each case builds the text in several += pieces, and the \n inside them starts a new
			// line in the Text.
			str = "Аэрохоккей — это игра с участием двух игроков.\nПравила:";
			str += "\nЗа каждую забитую в ворота противника шайбу присуждается одно очко.";
			str += "Выигрывает тот, кто первым наберет определенное количество очков. " +
				"Гол засчитывается, когда шайба падает в ворота.\n" +
				"Отбивать шайбу игрок может, когда она находится на его половине поля, " +
				"причем сделать это он должен в течение 7 секунд. " +
				"Если он не отобьет шайбу за это время, шайба достается противнику.";
			break;
		case Language.Spanish: 
			str = "Hockey de aire es un juego con la participación de dos jugadores.\nLas reglas:";
			str += "\nPor cada tejo clavado en la puerta del enemigo recibirá Usted un punto.";
			str += "Ganan los jugadores que pueden ganar una cierta cantidad de puntos. "+
					 "El gol está anotado después de que el tejo se mete en la puerta del enemigo.\n"+
				     "El jugador puede rechazar el tejo cuando el está en su parte del " +
					"campo y lo tiene que hacer durante de 7 segundos. "+
				     "Si el jugador no rechazará el tejo durante este período, el tejo se pasará al enemigo.";
			break;
		case Language.French: 
			str = "Air Hockey est un jeu impliquant deux joueurs.\nLes règles:";
			str += "\nUn point est obtenu pour chaque chaqun but marqué.";
			str += "Les joueurs gagnants peuvent gagner un certain nombre de points."+
					"Le but est marqué si la rondelle va dans la porte de l'ennemi.\n"+
				     "Le joueur peut refuser la rondelle quand elle est dans sa partie de terrain pendant 7 secondes. "+
				     "Si le joueur ne rejette pas la rondelle pendant cette période, la rondelle se déplace l'ennemi.";
			break;
		// Covers English and every language without its own case.
		default: 
			str = "Airhockey is a two players game.\nRules:";
			str += "\nEach goal brings you one score. "+
				"The one who gains certain scores is a winner. "+
				"Goal is credited when puck is in the gates.\n"+
				"Puck may be knocked off when it is on your playing field. "+
				"Moreover, a player should do so in 7 seconds otherwise he puck goes to adversary.";
			break;
		}
		// Assigned once, so changing Settings.language later has no effect until the object wakes
		// again.
		text.text = str;
	}
}
