/*
 * Runs the game end to end by feeding Host.Run a script of newline-separated commands (wait, tap,
 * down, up, touch, push, collide, key, screen, look) and checking the captured console text, the
 * static settings and the positions of scene objects. The constructor resets the shared static
 * state before every test, and Play swaps Console.Out for a buffer around each run. Looks and
 * Count pick the printed output apart, and At reads a named object's position. Parallel runs are
 * turned off because every test reads and writes the same statics and the same console.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test types its commands into the example, from the splash on, and reads what it prints and
/// the scene it leaves.
/// </summary>
public class GameTests {

	/// <summary>
	/// Waits past the half-second splash, starts one-player mode and confirms the settings screen,
	/// so the next commands run in the Game scene.
	/// </summary>
	static readonly string[] vsBot = { "wait 0.6", "tap Menu_Start1", "tap Forward" };
	/// <summary>
	/// The same path through Menu_Start2, which leaves both paddles to touch input.
	/// </summary>
	static readonly string[] twoPlayers = { "wait 0.6", "tap Menu_Start2", "tap Forward" };

	/// <summary>
	/// xUnit builds a new instance for each test, so these statics are reset before every test;
	/// tests that need other values overwrite them afterwards.
	/// </summary>
	public GameTests() {
		Settings.table = Settings.Table.Cosmos;
		Settings.difficult = Settings.Difficult.Medium;
		Settings.speed = Settings.Speed.Medium;
		Settings.language = Language.English;
		Settings.vibration = true;
		Settings.maxScore = 7;
		Settings.gamesCount = 0;
		Settings.pauseInGameCount = 0;
		Buttons.stop = false;
	}

	static string Play(params string[] lines) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			// Each array element becomes one command line.
			Host.Run(new StringReader(string.Join("\n", lines)));
		}
		finally {
			// Restored in finally so a throwing run does not leave later tests writing into this
			// buffer.
			Console.SetOut(console);
		}
		// Fails the test when an exception was only printed rather than thrown.
		Assert.DoesNotContain("Exception", output.ToString());
		return output.ToString();
	}

	/// <summary>
	/// Prepends a prefix such as vsBot; Play(vsBot, "look") runs four commands.
	/// </summary>
	static string Play(string[] start, params string[] lines) {
		return Play(start.Concat(lines).ToArray());
	}

	/// <summary>
	/// What each look printed, in order.
	/// </summary>
	static string[] Looks(string output) {
		// Text printed before the first look is dropped by Skip(1), so looks[0] is the first
		// look's output up to the next "scene " marker.
		return output.Split("scene ").Skip(1).ToArray();
	}

	/// <summary>
	/// Converts the world position to a Vector2, dropping z.
	/// </summary>
	static Vector2 At(string name) {
		return Host.Find(name).transform.position;
	}

	static int Count(string output, string line) {
		// Lines are trimmed and compared whole, so indented child lines count and partial matches
		// do not.
		return output.Split('\n').Count(l => l.Trim() == line);
	}

	[Fact]
	public void SplashLoadsTheMenuAfterHalfASecond() {
		// At 0.4 s the splash is still showing; the second run starts over and has passed the
		// switch by 0.6 s.
		Play("wait 0.4");
		Assert.Equal("Splash", Application.loadedLevelName);
		Play("wait 0.6");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void MenuPlayButtonsChooseTheMode() {
		Play("wait 0.6", "tap Menu_Start1");
		Assert.True(Settings.vsBot);
		Assert.Equal("SettingsOne", Application.loadedLevelName);
		Play("wait 0.6", "tap Menu_Start2");
		Assert.False(Settings.vsBot);
		Assert.Equal("SettingsTwo", Application.loadedLevelName);
	}

	[Fact]
	public void MenuPanelsOpenAndBlockTheButtons() {
		Settings.language = Language.Spanish;
		// Help is tapped while the settings panel is open; looks[0] shows it did not open.
		string[] looks = Looks(Play("wait 0.6", "tap Menu_Settings", "tap Menu_Help", "look", "tap SettingsClose", "look", "tap Menu_Help", "look"));
		Assert.Contains("SettingsPanel", looks[0]);
		Assert.DoesNotContain("HelpPanel", looks[0]);
		// Exactly one interstitial ad line appears in the text covered by the looks.
		Assert.Equal(1, Count(string.Join("", looks), "interstitial ad"));
		Assert.DoesNotContain("SettingsPanel", looks[1]);
		Assert.Contains("HelpText (0, 3) text \"Hockey de aire", looks[2]);
		Assert.Contains("Line1 (0, -0.25) text \"Rule 1 \"\n", looks[2]);
		// The last help lines fade: Line11 has alpha 0.83 and Line12 is fully transparent.
		Assert.Contains("Line11 (0, -2.75) text \"Rule 11 \" color (1, 1, 1, 0.83)", looks[2]);
		Assert.Contains("Line12 (0, -3) text \"Rule 12 \" color (1, 1, 1, 0)", looks[2]);
	}

	[Fact]
	public void MenuLinksOpenTheirPages() {
		// The first look is taken while JellyButton is held down and the second after it is
		// released.
		string output = Play("wait 0.6", "tap Menu_VK", "tap Menu_FB", "down JellyButton", "look", "up", "tap AirHockeyButton", "tap CubesButton", "look", "tap Menu_Shop");
		Assert.Contains("open https://vk.com/mirivo\nopen https://www.facebook.com/groups/mirivo\n", output);
		// A held button is tinted grey at half brightness; after release the colour suffix is
		// gone.
		Assert.Contains("JellyButton (0, -2.5) sprite JellyButton_up color (0.5, 0.5, 0.5, 1)", Looks(output)[0]);
		Assert.Contains("JellyButton (0, -2.5) sprite JellyButton_up\n", Looks(output)[1]);
		// Each store icon logs its analytics event just before opening its page.
		Assert.Contains("event ICON_CLICK_JELLYMONSTER\nopen https://play.google.com/store/apps/details?id=jelly.monster.adventure", output);
		Assert.Contains("event ICON_CLICK_COSMICAIRHOCKEY\nopen https://play.google.com/store/apps/details?id=air.hockey.glow", output);
		Assert.Contains("event ICON_CLICK_CUBESMONSTERS\nopen https://play.google.com/store/apps/details?id=cubes.monsters.horror", output);
		Assert.Equal("Shop", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeClosesPanelsOpensTheExitDialogLeavesScenesAndPauses() {
		// Escape closes the settings panel first, the next press opens the exit dialog, then
		// Escape leaves the Shop and finally pauses the running game.
		string[] looks = Looks(Play("wait 0.6", "tap Menu_Settings", "key Escape", "look", "key Escape", "look", "key Escape",
			"tap Menu_Shop", "key Escape", "tap Menu_Start1", "tap Forward", "key Escape", "look"));
		Assert.DoesNotContain("SettingsPanel", looks[0]);
		Assert.DoesNotContain("ExitDialog", looks[0]);
		Assert.Contains("ExitDialog (0, 0) text \"Exit?\"", looks[1]);
		Assert.StartsWith("Game", looks[2]);
		Assert.Contains("PausePanel", looks[2]);
		Assert.True(Pause.pause);
	}

	[Fact]
	public void PressedButtonLooksDownAndTwoTouchesAreIgnored() {
		// With two fingers down, the tap on Menu_Start1 does not load a scene.
		string output = Play("wait 0.6", "touch 0 Began -2 -4", "touch 1 Began 2 -4", "tap Menu_Start1",
			"touch 0 Ended -2 -4", "touch 1 Ended 2 -4", "down Menu_Start1", "look");
		Assert.Equal("Menu", Application.loadedLevelName);
		// A pressed button swaps to its down sprite and dims its children to alpha 0.8.
		Assert.Contains("Menu_Start1 (0, 3) sprite Menu_Start1_down\n  img (-0.5, 3) sprite bot color (1, 1, 1, 0.8)\n  text (0.3, 3) text \"1 player\" color (1, 1, 1, 0.8)\n", output);
		Assert.Equal(0.95f, Host.Find("img").transform.localScale.x);
		Assert.Equal(0.95f, Host.Find("text").transform.localScale.y);
	}

	[Fact]
	public void DraggingOffAButtonCancelsIt() {
		// Releasing at (2, 4.5), away from the button, restores its up sprite and full scale and
		// loads nothing.
		string output = Play("wait 0.6", "down Menu_Start1", "up 2 4.5", "look");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Contains("Menu_Start1 (0, 3) sprite Menu_Start1_up\n  img (-0.5, 3) sprite bot\n", output);
		Assert.Equal(1, Host.Find("img").transform.localScale.x);
	}

	[Fact]
	public void GameSettingsStepInThePlayersLanguageAndLeave() {
		Settings.language = Language.Russian;
		// From the reset values, DifficultRight goes Medium to Hard, SkinLeft moves from Cosmos
		// and SpeedRight goes Medium to Fast, each shown in Russian.
		string output = Play("wait 0.6", "tap Menu_Start1", "tap DifficultRight", "tap SkinLeft", "tap SpeedRight", "look", "tap Back");
		Assert.Contains("DifficultValue (0, 3) text \"Сложно\"", output);
		Assert.Contains("SkinValue (0, 1.5) text \"Хоккей\"", output);
		Assert.Contains("SpeedValue (0, 0) text \"Быстро\"", output);
		Assert.Equal("Menu", Application.loadedLevelName);
		// ForwardFootball sets the table to Football and loads Game directly.
		Play("wait 0.6", "tap Menu_Start2", "tap ForwardFootball");
		Assert.Equal(Settings.Table.Football, Settings.table);
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("DifficultLeft", 0, 2)]
	[InlineData("DifficultRight", 2, 0)]
	[InlineData("SkinLeft", 0, 2)]
	[InlineData("SkinRight", 2, 0)]
	[InlineData("SpeedLeft", 0, 2)]
	[InlineData("SpeedRight", 2, 0)]
	public void SelectorsWrapAtBothEnds(string button, int from, int to) {
		// All three selectors start at the same value, and only the one named by the button prefix
		// is checked; for example, SkinLeft from 0 wraps to 2 and SkinRight from 2 wraps to 0.
		Settings.difficult = (Settings.Difficult)from;
		Settings.table = (Settings.Table)from;
		Settings.speed = (Settings.Speed)from;
		Play("wait 0.6", "tap Menu_Start1", "tap " + button);
		int[] now = { (int)Settings.difficult, (int)Settings.table, (int)Settings.speed };
		Assert.Equal(to, now[button.StartsWith("Difficult") ? 0 : button.StartsWith("Skin") ? 1 : 2]);
	}

	[Fact]
	public void TableShowsTheChosenThemeFittedToTheScreen() {
		Settings.table = Settings.Table.Hockey;
		// The 1080×1920 screen is set before the menu path so the table is laid out for that size.
		string output = Play(new string[] { "screen 1080 1920" }.Concat(vsBot).ToArray(), "wait 0.5", "look");
		foreach (string part in new string[] { "Background", "Table", "Frame" })
			Assert.Contains(part + " (0, 0) sprite " + part.ToLower() + "_Hockey\n", output);
		Assert.Contains("Puck (0, 0) sprite puck_Hockey\n", output);
		Assert.Contains("Shadow (0, 0) sprite shadow_Hockey color (1, 1, 1, 0.5)", output);
		Assert.Equal(8.89f, Camera.main.orthographicSize, 0.01f);
		Assert.Equal(1.185f, Host.Find("Background").transform.localScale.y, 0.001f);
		Assert.Equal(8.77f, At("TopGoal").y, 0.01f);
	}

	[Fact]
	public void PlayerPaddleFollowsItsFinger() {
		// The second finger begins at (2, 2) on the top half, and moving it to (1, -4) leaves
		// Bottom at (1, -3) and Top at (0, 6).
		string output = Play(vsBot, "touch 0 Began 0 -5", "touch 0 Moved 1 -3", "look", "touch 0 Ended 1 -3", "touch 0 Began 2 2", "touch 0 Moved 1 -4", "look");
		Assert.Contains("Bottom (1, -3)", Looks(output)[0]);
		Assert.Contains("Bottom (1, -3)", Looks(output)[1]);
		Assert.Contains("Top (0, 6)", Looks(output)[1]);
	}

	[Theory]
	[InlineData("Bottom", -5, 5, 3, 3.9f, -0.6f)]
	[InlineData("Bottom", -5, -5, -9, -3.9f, -6.9f)]
	[InlineData("Top", 5, -5, -2, -3.9f, 0.6f)]
	public void PaddleStaysInsideItsZone(string paddle, float startY, float x, float y, float keptX, float keptY) {
		// Top needs two-player mode because against the computer it ignores touch; e.g. Bottom
		// dragged to (5, 3) is held at (3.9, -0.6).
		Play(paddle == "Top" ? twoPlayers : vsBot, "touch 0 Began 0 " + startY, "touch 0 Moved " + x + " " + y);
		Assert.Equal(keptX, At(paddle).x, 0.001f);
		Assert.Equal(keptY, At(paddle).y, 0.001f);
	}

	[Fact]
	public void ComputerPaddleChasesThePuckOnlyAgainstTheComputer() {
		// push sets the puck's velocity: (0, 2) for 0.5 s brings it to y≈1, then it is stopped,
		// and the computer's Top must be within 0.3 of it.
		Play(vsBot, "push Puck 0 2", "wait 0.5", "push Puck 0 0", "wait 0.5");
		Assert.Equal(At("Puck").y, At("Top").y, 0.3f);
		Play(twoPlayers, "push Puck 0 2", "wait 0.5", "push Puck 0 0", "wait 0.5");
		// In two-player mode Top stays at its home height of 6.
		Assert.Equal(6, At("Top").y);
	}

	[Fact]
	public void ComputerPaddleGoesHomeWhenThePuckIsByTheWall() {
		// Velocity (4.2, 3) for one second leaves the puck at (4.2, 3) near the side wall, where
		// Top returns to (0, 6).
		Play(vsBot, "push Puck 4.2 3", "wait 1", "push Puck 0 0", "wait 1");
		Assert.Equal(new Vector2(4.2f, 3).ToString(), At("Puck").ToString());
		Assert.Equal("(0, 6)", At("Top").ToString());
	}

	[Fact]
	public void PuckIdleOnTheTopHalfGoesToTheBottomAfterTheFirstHit() {
		// 0.1 per second for 8 s reaches y = 0.8 with no reset while the puck has not been hit.
		Play(twoPlayers, "push Puck 0 0.1", "wait 8");
		Assert.Equal(0.8f, At("Puck").y, 0.01f);
		// After a hit, the puck is still on the top half at 7 s, but by 7.1 s it is put at (0,
		// -1.6) and stopped.
		Play(twoPlayers, "push Puck 0 0.1", "collide Puck Top", "wait 7");
		Assert.True(At("Puck").y > 0);
		Play(twoPlayers, "push Puck 0 0.1", "collide Puck Top", "wait 7.1");
		Assert.Equal("(0, -1.6)", At("Puck").ToString());
		Assert.Equal(Vector2.zero, Host.Find("Puck").GetComponent<Rigidbody2D>().velocity);
	}

	[Fact]
	public void PuckIdleOnTheBottomHalfGoesToTheTop() {
		// An idle puck on the bottom half is moved to the mirrored spot (0, 1.6).
		Play(twoPlayers, "push Puck 0 -0.1", "collide Puck Bottom", "wait 7.1");
		Assert.Equal("(0, 1.6)", At("Puck").ToString());
	}

	[Theory]
	[InlineData(Settings.Speed.Slow, 30)]
	[InlineData(Settings.Speed.Medium, 55)]
	[InlineData(Settings.Speed.Fast, 200)]
	public void PuckSpeedIsCapped(Settings.Speed speed, float cap) {
		Settings.speed = speed;
		// The velocity (300, 400) has length 500 in direction (0.6, 0.8), so a cap keeps the
		// direction; Slow gives (18, 24).
		Play(twoPlayers, "push Puck 300 400", "wait 0.02");
		Vector2 velocity = Host.Find("Puck").GetComponent<Rigidbody2D>().velocity;
		Assert.Equal(cap * 0.6f, velocity.x, 0.01f);
		Assert.Equal(cap * 0.8f, velocity.y, 0.01f);
	}

	[Fact]
	public void GoalScoresPausesAndPutsEveryoneBack() {
		// Bottom is dragged to (2, -3) before the goal so the reset of its position is visible.
		string[] looks = Looks(Play(twoPlayers, "push Puck 0 3", "touch 0 Began 0 -5", "touch 0 Moved 2 -3", "touch 0 Ended 2 -3",
			"wait 0.4", "collide Puck TopGoal", "wait 0.5", "look", "wait 0.5", "look"));
		Assert.Equal(1, Score.bot);
		Assert.Equal(0, Score.top);
		Assert.Contains("GoalPopup (0, 0) text \"Goal!\"", looks[0]);
		// Half a second after the goal the puck sits at (0, 1.6) and the paddle at (0, -6), both
		// nearly transparent; half a second later both are opaque and play resumes.
		Assert.Contains("Puck (0, 1.6) sprite puck_Cosmos color (1, 1, 1, 0.04)", looks[0]);
		Assert.Contains("Bottom (0, -6) sprite paddle color (1, 1, 1, 0.04)", looks[0]);
		Assert.DoesNotContain("GoalPopup", looks[1]);
		Assert.Contains("Puck (0, 1.6) sprite puck_Cosmos\n", looks[1]);
		Assert.Contains("Bottom (0, -6) sprite paddle\n", looks[1]);
		Assert.False(Pause.pause);
		Assert.False(Buttons.stop);
	}

	[Fact]
	public void MatchEndShowsTheResultAndStartsAgain() {
		// Goals go Top, Bottom, Top with 1.1 s waits between them; the bottom player wins 2 : 1,
		// scores reset, the rate-us counter rises by one and gamesCount becomes 1.
		Settings.maxScore = 2;
		int rated = RateUsCaller.count;
		string output = Play(vsBot, "collide Puck TopGoal", "wait 1.1", "collide Puck BottomGoal", "wait 1.1", "collide Puck TopGoal", "look");
		Assert.Contains("YouWin (0, 0) sprite YouWin text \"2 : 1\"", output);
		Assert.Equal(0, Score.bot + Score.top);
		Assert.Equal(rated + 1, RateUsCaller.count);
		Assert.Equal(1, Settings.gamesCount);
		Assert.True(Pause.pause);
		Assert.Equal("(0, 0)", At("Puck").ToString());
		// A match won while paused: the next one does not resume with the old puck's speed.
		Buttons.stop = false;
		// The second TopGoal, scored while paused, ends the match at 2 : 0 before Escape and
		// Resume.
		Play(twoPlayers, "collide Puck TopGoal", "wait 1.1", "push Puck 0 2", "tap PauseButton", "collide Puck TopGoal", "key Escape", "tap Resume", "wait 0.5");
		Assert.Equal("(0, 0)", At("Puck").ToString());
	}

	[Theory]
	[InlineData(true, "BottomGoal", "YouLose")]
	[InlineData(false, "TopGoal", "BottomWins")]
	[InlineData(false, "BottomGoal", "TopWins")]
	public void MatchEndOpensThePopupOfTheWinner(bool computer, string goal, string popup) {
		// With maxScore 1 a single goal ends the match, and only the winner's popup is active.
		Settings.maxScore = 1;
		Play(computer ? vsBot : twoPlayers, "collide Puck " + goal);
		foreach (string name in new string[] { "YouWin", "YouLose", "TopWins", "BottomWins" })
			Assert.Equal(name == popup, Host.Find(name).activeSelf);
	}

	[Fact]
	public void EveryThirdMatchShowsAnAd() {
		Settings.maxScore = 1;
		// Three one-goal matches; the look marks the end of the second.
		string output = Play(vsBot, "collide Puck TopGoal", "collide Puck BottomGoal", "look", "collide Puck TopGoal");
		// Text before the look covers the first two matches, which show no ad; the third ends with
		// one and resets gamesCount.
		Assert.DoesNotContain("interstitial ad", output.Split("scene ")[0]);
		Assert.EndsWith("interstitial ad\n", output);
		Assert.Equal(0, Settings.gamesCount);
	}

	[Fact]
	public void PauseFreezesAndResumesWithTheSpeedAndExitStartsTheNextMatchAtNil() {
		Settings.table = Settings.Table.Football;
		// The puck moves between the two pauses and stays put during the paused wait; Exit and a
		// new two-player match show the score back at 0 : 0.
		string output = Play(twoPlayers, "collide Puck TopGoal", "wait 1.1", "push Puck 0 2", "wait 0.5", "tap PauseButton", "look",
			"wait 0.5", "tap Resume", "wait 0.5", "look", "tap PauseButton", "tap Exit", "tap Menu_Start2", "tap Forward", "tap PauseButton", "look");
		string[] looks = Looks(output);
		Assert.Contains("PausePanel (0, 0) text \"1 : 0\"", looks[0]);
		Assert.Contains("PauseBackground (0, 0) sprite pause_Football", looks[0]);
		Assert.Contains("Puck (0, 2.64) sprite", looks[0]);
		Assert.DoesNotContain("PausePanel", looks[1]);
		Assert.Contains("Puck (0, 3.72) sprite", looks[1]);
		Assert.Contains("PausePanel (0, 0) text \"0 : 0\"", looks[2]);
	}

	[Fact]
	public void EveryThirdPauseShowsAnAd() {
		// Only the third pause shows an ad, after which pauseInGameCount is back to 0.
		string output = Play(vsBot, "tap PauseButton", "tap Resume", "tap PauseButton", "tap Resume", "look", "tap PauseButton");
		Assert.DoesNotContain("interstitial ad", output.Split("scene ")[0]);
		Assert.EndsWith("interstitial ad\n", output);
		Assert.Equal(0, Settings.pauseInGameCount);
	}

	[Fact]
	public void PaddleHitMakesParticlesInTheTableColourAndVibrates() {
		Settings.table = Settings.Table.Football;
		// One hit on Bottom gives one 100 ms vibration and a Football-tinted particle, which is
		// gone within 0.5 s.
		string output = Play(vsBot, "collide Puck Bottom", "look", "wait 0.5", "look");
		Assert.Equal(1, Count(output, "com.my.scripts.Vibration.Vibrate(100)"));
		Assert.Contains("Particle(Clone) (0, -3) particles color (0.39, 0.39, 0.39, 0.71)", Looks(output)[0]);
		Assert.DoesNotContain("Particle", Looks(output)[1]);
	}

	[Fact]
	public void HitsWithVibrationOffOrOffThePaddlesDoNotVibrate() {
		Settings.vibration = false;
		// With vibration off a paddle hit still spawns particles.
		string output = Play(vsBot, "collide Puck Bottom", "look");
		Assert.Contains("Particle(Clone)", output);
		Settings.vibration = true;
		// A goal collision, with vibration back on, neither vibrates nor spawns particles;
		// Looks(output)[1] is this second run's look.
		output += Play(twoPlayers, "collide Puck TopGoal", "look");
		Assert.DoesNotContain("Vibrate", output);
		Assert.DoesNotContain("Particle", Looks(output)[1]);
	}

	[Fact]
	public void EndEventOpensItsPopups() {
		// EndEvent.inst is read only after the Game scene has loaded.
		Play(vsBot);
		// WinEvent and LoseEvent each open their popup when called directly.
		EndEvent.inst.WinEvent();
		Assert.True(Host.Find("YouWin").activeSelf);
		EndEvent.inst.LoseEvent();
		Assert.True(Host.Find("YouLose").activeSelf);
	}
}
