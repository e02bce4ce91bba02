/*
 * Handles any collision with a goal, with no tag check. The top flag marks the top goal, so a hit
 * there scores for bot. Reaching Settings.maxScore stores the result, resets the score, places
 * puck and clubs, counts the game, shows the matching win or lose panel and pauses. Any other goal
 * resets positions for the next round and activates goal.
 */
using UnityEngine;

public class GoalEvent : MonoBehaviour {


	public bool top;
	public PauseObjects puck;
	public PauseObjects topClub;
	public PauseObjects botClub;

	public GameObject goal;
	public GameObject topWin;
	public GameObject botWin;
	public GameObject youLose;
	public GameObject youWin;

	void OnCollisionEnter2D(Collision2D coll)
	{
		if(top)
		{
			Score.bot++;
			// Equality alone ends the game, so the score must step through maxScore exactly.
			if(Score.bot == Settings.maxScore)
			{
				ResultScore.savedBot =Score.bot;
				ResultScore.savedTop = Score.top;
				// The final score is saved before the reset so result screens can still read it.
				Score.ResetScore();

				Puck.start = true;
				puck.ResetPos(Vector2.zero, false);
				topClub.ResetPos(new Vector2(0,Constants.yStartTop), false);
				botClub.ResetPos(new Vector2(0,Constants.yStartBot), false);


				Settings.gamesCount++;
				Debug.Log("GamesCountWhenWin " + Settings.gamesCount);
				// Every third finished game shows an interstitial ad and restarts the count.
				if(Settings.gamesCount == 3)
				{
					AdSDK.ShowIntersisialAd();
					Settings.gamesCount = 0;
				}
				
				// Against the bot, the human plays bottom, so a bottom point is shown as a win.
				if(Settings.vsBot)
				{
					youWin.SetActive(true);
				}
				else
				{
					botWin.SetActive(true);
				}
				RateUsCaller.count++;
				Buttons.stop = true;
				Pause.pause = true;
			}
			else
			{
				Buttons.stop = true;
				Puck.start = true;
				// After a top goal the puck restarts at yPuckTop, and after a bottom goal at
				// yPuckBot.
				puck.ResetPos(new Vector2(0, Constants.yPuckTop), true);
				topClub.ResetPos(new Vector2(0,Constants.yStartTop), true);
				botClub.ResetPos(new Vector2(0,Constants.yStartBot), true);

				goal.SetActive(true);
				Puck.time = 0f;
			}
		}
		else
		{
			Score.top++;
			if(Score.top == Settings.maxScore)
			{
				ResultScore.savedBot =Score.bot;
				ResultScore.savedTop = Score.top;
				Score.ResetScore();
				Puck.start = true;
				puck.ResetPos(Vector2.zero, false);
				topClub.ResetPos(new Vector2(0,Constants.yStartTop), false);
				botClub.ResetPos(new Vector2(0,Constants.yStartBot), false);

				Settings.gamesCount++;
				Debug.Log("GamesCountWhenLose " + Settings.gamesCount);
				if(Settings.gamesCount == 3)
				{
					AdSDK.ShowIntersisialAd();
					Settings.gamesCount = 0;
				}
				
				// Against the bot, a top point means the player lost.
				if(Settings.vsBot)
				{
					youLose.SetActive(true);
				}
				else
				{
					topWin.SetActive(true);
				}
				 
				RateUsCaller.count++;
				Buttons.stop = true;
				Pause.pause = true;
			}
			else
			{
				Buttons.stop = true;
				Puck.start = true;
				puck.ResetPos(new Vector2(0, Constants.yPuckBot), true);
				topClub.ResetPos(new Vector2(0,Constants.yStartTop), true);
				botClub.ResetPos(new Vector2(0,Constants.yStartBot), true);

				goal.SetActive(true);
				Puck.time = 0f;
			}
		}
	}


}
