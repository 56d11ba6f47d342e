using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: the tests of this one class run one after another.
public class JobTests {

	/// <summary>
	/// Opens the menu, picks the easy set and collects all four pieces of easy1's junk.
	/// </summary>
	static readonly string[] Easy1AllJunk = { "key Space", "click Easy Levels", "enter Player Junk1", "enter Player Junk2", "enter Player Junk3", "enter Player Junk4" };
	/// <summary>
	/// Goes on to finish easy1, take the challenge and collect one piece there, then collect one
	/// piece in easy2, ending on the win screen with scores 4, 1 and 1.
	/// </summary>
	static readonly string[] ToWin = Easy1AllJunk.Concat(new[] { "enter Player Finish", "click CHALLENGE-LEVEL", "enter Player Junk1", "enter Player Finish", "click Next Level", "enter Player Junk1", "enter Player Finish", "click Go to Winscreen!" }).ToArray();

	static string Start (params string[] commands) {
		Program.Start("_title");
		return Play(commands);
	}

	/// <summary>
	/// With no commands it returns the screen left by the previous run.
	/// </summary>
	static string Play (params string[] commands) {
		foreach (string command in commands) Program.Run(command);
		return string.Join("\n", Engine.screen);
	}

	static Level[] Levels { get { return Game.instance.levels; } }

	[Fact]
	public void TitleKeyLoadsTheMainMenu () {
		string screen = Start("key Return");
		Assert.Equal("_mainnew", Application.loadedLevelName);
		Assert.Contains("button: Easy Levels", screen);
	}

	[Fact]
	public void LevelSetLoadsItsFirstLevel () {
		Start("key Space", "click Pro Levels");
		Assert.Equal("hard1", Application.loadedLevelName);
		Assert.Equal(1, Game.instance.gameType);
		Assert.Same(Game.instance.hardLevels, Levels);
	}

	[Fact]
	public void MenuLoadsHighscoreAndExitQuits () {
		Start("key Space", "click Highscore");
		Assert.Equal("_highscore", Application.loadedLevelName);
		Start("key Space", "click Exit");
		Assert.True(Engine.quit);
		// A true quit flag would stop Main's read loop and is not cleared by a restart, so it is
		// reset for the tests that follow.
		Engine.quit = false;
	}

	[Fact]
	public void JunkActivatesTheFinishAtTheThresholdOnly () {
		string screen = Start("key Space", "click Easy Levels", "enter Player Junk1");
		Assert.Contains("label: Score:1 / 4", screen);
		// Easy1 has four pieces and the goal opens at two, so the finish stays inactive after one
		// and turns on with its flag after two.
		Assert.Contains("label: Score to activate Goal:2", screen);
		Assert.DoesNotContain(Engine.objects, go => go.name == "Junk1");
		Assert.False(Program.Find("Finish").active);
		Program.Run("enter Player Junk2");
		Assert.True(Program.Find("Finish").active && Program.Find("FinishFlag").active);
	}

	[Fact]
	public void FallZonePutsTheBallBackAtRest () {
		// The move gives the ball a velocity of (96, -1312, 64); the fall zone must put it back at
		// (0, 1, 0) with zero velocity.
		Start("key Space", "click Easy Levels", "move Player 3 -40 2", "enter Player FallZone");
		GameObject player = Program.Find("Player");
		Assert.Equal("(0, 1, 0)", player.transform.position.ToString());
		Assert.Equal(Vector3.zero, player.rigidbody.velocity);
	}

	[Fact]
	public void FinishWithJunkLeftCanContinueAndRecordsTheScoreWithoutBonus () {
		string screen = Start("key Space", "click Easy Levels", "enter Player Junk1", "enter Player Junk2", "enter Player Finish");
		Assert.Contains("label: Level Completed!\nlabel: Score:2", screen);
		Assert.Contains("label: No Time-Bonus! (Only if you collect every junk piece)", screen);
		Assert.Equal(0f, Time.timeScale);
		screen = Play("click continue");
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain("Level Completed!", screen);
		Play("enter Player Finish", "click Next Level");
		Assert.Equal("easy2", Application.loadedLevelName);
		// Two of the four pieces were collected, so the recorded score is 2 with no bonus added.
		Assert.Equal(2f, Levels[0].currentScore);
		Assert.Equal(2, Game.instance.gesamtScore);
	}

	[Fact]
	public void AllJunkAddsTheTimeBonusToTheRecordedScore () {
		Start(Easy1AllJunk);
		// "wait 10" runs 320 frames of 1/32 second, plus two for each command, so time ends above
		// 10; the expected labels use that same time: 100 minus it for the bonus and 104 minus it
		// overall, after four pieces.
		string screen = Play("wait 10", "enter Player Finish");
		float time = ((GameScript)Object.FindObjectOfType(typeof(GameScript))).time;
		Assert.True(time >= 10);
		Assert.Contains("label: Time-Bonus:" + (100 - time), screen);
		Assert.Contains("label: Overall Score:" + (104 - time), screen);
		Assert.DoesNotContain("button: continue", screen);
		Program.Run("click Next Level");
		// The recorded score is the overall score rounded to a whole number.
		Assert.Equal(Mathf.RoundToInt(104 - time), Levels[0].currentScore);
	}

	[Fact]
	public void ChallengeFiresOnceLoadsAndGoesOnWithTheNextLevel () {
		Start(Easy1AllJunk);
		// The 32 extra frames of "wait 1" check that the challenge event is cloned only once, not
		// on every frame.
		string screen = Play("enter Player Finish", "wait 1");
		Assert.Contains("button: CHALLENGE-LEVEL", screen);
		Assert.Single(Engine.objects, go => go.name == "ChallengeEvent(Clone)");
		screen = Play("click CHALLENGE-LEVEL", "enter Player Junk1", "enter Player Finish");
		Assert.Equal("challenge1", Application.loadedLevelName);
		Assert.Equal(4f, Levels[0].currentScore);
		Assert.DoesNotContain("CHALLENGE-LEVEL", screen);
		Program.Run("click Next Level");
		Assert.Equal("easy2", Application.loadedLevelName);
		Assert.Equal(1f, Game.instance.challenges.Single().currentScore);
		// 5 matches easy1's 4 plus the challenge's 1.
		Assert.Equal(5, Game.instance.gesamtScore);
	}

	[Fact]
	public void PauseMenuOffersItsBranches () {
		string screen = Start("key Space", "click Easy Levels", "key Escape");
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("button: Continue\nbutton: Restart Level\nbutton: Main Menu", screen);
		// The pause menu offers Cancel Challenge only while a challenge is running, as the later
		// branch of this test shows.
		Assert.DoesNotContain("Cancel Challenge", screen);
		screen = Play("click Continue");
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain("button: Continue", screen);
		screen = Play("enter Player Junk1", "key Escape", "click Restart Level");
		Assert.Contains("label: Score:0 / 4", screen);
		Start(Easy1AllJunk);
		Play("enter Player Finish", "click CHALLENGE-LEVEL", "key Escape", "click Cancel Challenge");
		Assert.Equal("easy2", Application.loadedLevelName);
		Assert.Equal(0f, Game.instance.challenges.Single().currentScore);
		Game old = Game.instance;
		Play("key Escape", "click Main Menu");
		Assert.Equal("_mainnew", Application.loadedLevelName);
		// Going to the main menu builds a fresh Game rather than keeping the old instance.
		Assert.NotSame(old, Game.instance);
	}

	[Fact]
	public void WinScreenListsLevelsAndChallengesAndSubmits () {
		string screen = Start(ToWin);
		Assert.Equal("_win", Application.loadedLevelName);
		// 6 matches 4 for easy1, 1 for easy2 and 1 for the challenge.
		Assert.Contains("label: WIN EASY\nlabel: Score:6", screen);
		Assert.Contains("label: Level: easy1\nCurrentScore:4\nbutton: retry\nlabel: Level: easy2\nCurrentScore:1", screen);
		Assert.Contains("label: Challenge: challenge1\nCurrentScore:1", screen);
		Play("click submit score");
		Assert.Equal("_submit", Application.loadedLevelName);
	}

	[Fact]
	public void RetryModeReturnsToTheOverviewWithTheBestScore () {
		Start(ToWin);
		// retry#2 picks the second retry button, the one for easy2; two pieces raise it from 1 to
		// 2 and the total from 6 to 7.
		Play("click retry#2", "enter Player Junk1", "enter Player Junk2", "enter Player Finish", "click Back to Overview!");
		Assert.Equal("_win", Application.loadedLevelName);
		Assert.Equal(2f, Levels[1].currentScore);
		Assert.Equal(7, Game.instance.gesamtScore);
		// Leaving a retry from the pause menu goes back to the win screen and undoes the pause.
		Play("click retry#2", "key Escape", "click Back to Overview");
		Assert.Equal("_win", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void RetryKeepsTheBestScoreOfTheLevelOrTheRunningChallenge () {
		Start("key Space", "click Pro Levels", "enter Player Junk1", "enter Player Junk2", "enter Player Finish", "click retry", "enter Player Junk1", "enter Player Finish", "click retry");
		// screen[0] is the first line drawn, so the level restarted at zero, while the stored best
		// of 2 outlasts the later 1.
		Assert.Equal("label: Score:0 / 3", Engine.screen[0]);
		Assert.Equal(2f, Levels[0].currentScore);
		Start(ToWin);
		// retry#3 picks the third retry button on the win screen; the run that follows ends with
		// the challenge at 3, while both levels keep 4 and 1.
		Play("click retry#3", "enter Player Junk1", "enter Player Junk2", "enter Player Junk3", "enter Player Finish", "click retry", "enter Player Junk1", "enter Player Finish", "click retry");
		Assert.Equal("label: Score:0 / 3", Engine.screen[0]);
		Assert.Equal(3f, Game.instance.challenges.Single().currentScore);
		Assert.Equal(new[] { 4f, 1f }, Levels.Select(level => level.currentScore));
		Play("enter Player Junk1", "enter Player Finish", "click Back to Overview!", "click retry#1", "key Escape", "click Restart Level");
		Assert.Equal("easy1", Application.loadedLevelName);
	}

	[Fact]
	public void CreditsHideTheMenuAndShowTheText () {
		string screen = Start("key Space", "click Credits");
		Assert.False(Game.instance.mainGUI.showGui);
		Assert.StartsWith("label: Junkball\ncreated by", screen);
		Assert.Contains("button: Back to Main", screen);
	}

	[Fact]
	public void BackToMainClearsAllScores () {
		Start(ToWin);
		// Loads the highscore scene directly, keeping the Game that reached the win screen.
		Play("load _highscore");
		Game old = Game.instance;
		Program.Run("click Back to Main");
		Assert.Equal("_mainnew", Application.loadedLevelName);
		Assert.False(old.inRetryMode);
		Assert.Equal(0, old.gesamtScore);
		Assert.Empty(old.challenges);
		Assert.All(old.levels, level => Assert.Equal(0f, level.currentScore));
	}

	[Fact]
	public void PanelPreviewDrawsASamplePanel () {
		// Start's load already runs two frames, so Play with no commands returns that screen, and
		// exact equality pins every line and its order.
		Program.Start("backgroundtest");
		string screen = Play();
		Assert.Equal("label: Level Completed!\nlabel: Score:100\nlabel: Time:3\nbutton: retry\nbutton: NEXT", screen);
	}
}
