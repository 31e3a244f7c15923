/*
 * Drives whole levels through the test host: each test picks a level and difficulty, moves the
 * ball by setting its position or the tilt input, advances simulated time, and then checks the
 * counters, on-screen texts and quads, log lines and saved preferences. The base class gives each
 * test a fresh engine, a fixed random seed and an empty preferences file, so the expected counts
 * and times are repeatable. Scene changes take about a second, which is why many tests run 1.1
 * seconds before checking the scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// Every person, then every hut, gets the ball rolled onto it, which meets all burn targets on
	/// the normal levels and ends them in a win.
	/// </summary>
	static void burnAll()
	{
		foreach (GameObject person in named(Constants.PERSON)) roll(person);
		foreach (GameObject hut in named(Constants.BUILDING)) roll(hut);
	}

	[Fact]
	public void LevelStartShowsObjectiveThenATapStartsClockBallAndPause()
	{
		// The scene is loaded directly rather than through play so that the intro panel is still
		// up for the checks before the tap.
		Level.Instance().currentLevel = 0;
		Level.Instance().difficulty = "HARD";
		load("04_Level1");
		Assert.Equal("BURN 5 UNBELIEVERS AND THEIR 3 HUTS", text("TextDescription"));
		Assert.True(visible("GUITiltGraphic"));
		Assert.False(visible("GUIPause"));
		Assert.False(ball.gameObject.active);
		tap("GUIIntroPanel");
		Assert.Equal("45", text("TextTimer"));
		Assert.True(ball.gameObject.active);
		Assert.True(visible("GUIPause"));
		Assert.Null(GameObject.Find("GUIIntroPanel"));
	}

	[Fact]
	public void ClockFollowsDifficultyAndTiltHintOnlyOnFirstLevel()
	{
		// With no difficulty the clock starts at 120 on this level, and MEDIUM gives 90.
		play(3);
		Assert.Equal("120", text("TextTimer"));
		play(3, "MEDIUM");
		Assert.Equal("90", text("TextTimer"));
		Level.Instance().currentLevel = 3;
		// Loading the fourth island's scene directly shows that the tilt hint stays hidden away
		// from the first level.
		load("04_Level4");
		Assert.False(visible("GUITiltGraphic"));
	}

	[Fact]
	public void BurningPeopleAndHutsMeetsTargetsAndSavesTheTime()
	{
		play(0);
		// People walk at the level's speed, their shadows on the ground beneath them.
		GameObject walker = named(Constants.PERSON)[0];
		Vector3 from = walker.transform.position;
		Host.Frame();
		Host.Frame();
		Vector3 step = walker.transform.position - from;
		// Across two frames the walker covers 0.05 horizontally, to four decimals; the vertical
		// part of the step is left out.
		Assert.Equal(0.05f, new Vector3(step.x, 0, step.z).magnitude, 4);
		GameObject shadow = Host.objects.First(go => go.name == "Shadow" && go.transform.position.x == walker.transform.position.x && go.transform.position.z == walker.transform.position.z);
		Assert.True(shadow.transform.position.y < walker.transform.position.y);
		Assert.Contains(game.spriteManagerDynamic.sprites, sprite => sprite.client == shadow);

		// Full tilt to the right for half a second must carry the ball past x = 0.3, and the
		// camera must follow it on x.
		Input.acceleration = new Vector3(1, 0, 0);
		Host.Run(0.5f);
		Assert.True(ball.transform.position.x > 0.3f);
		Assert.Equal(ball.transform.position.x, Camera.main.transform.position.x, 3);
		// Tilt and velocity are cleared so that the rolls below start from rest.
		Input.acceleration = Vector3.zero;
		ball.rigidbody.velocity = Vector3.zero;

		// A person with nobody near is used so that exactly one unbeliever is burned and the count
		// is 1.
		GameObject person = alone();
		roll(person);
		Assert.Equal(1, game.unbelieversKilled);
		Assert.Contains(Host.log, line => line.StartsWith("Playing sound scream"));
		Assert.StartsWith("UNBELIEVERS 01/05\nBUILDINGS 00/03", text("TextStats"));
		Host.Run(0.2f);
		// After 0.2 seconds the burned person is moving.
		Assert.NotEqual(Vector3.zero, person.rigidbody.velocity);

		// Ten seconds pass before the level is cleared, so the time shows as 010.00 and is saved
		// near 10; it counts as a record because nothing was stored before.
		Host.Run(10);
		burnAll();
		Assert.Equal(3, game.buildingsDestroyed);
		Assert.True(visible("GUIWellDone") && visible("GUITapContinue"));
		Assert.False(visible("GUIPause"));
		Assert.Equal("\nTIME TAKEN 010.00\nNEW RECORD!!!!", text("TextGameOver"));
		Assert.Equal(10, PlayerPrefs.GetFloat("islandTime0"), 1);
	}

	[Fact]
	public void PersonScoresOnlyOnce()
	{
		play(0);
		GameObject person = named(Constants.PERSON)[0];
		// The second call with the same person must not raise the count again.
		game.HandlePersonCollision(person);
		game.HandlePersonCollision(person);
		Assert.Equal(1, game.unbelieversKilled);
	}

	[Fact]
	public void MoreUnbelieversComeAsOthersBurn()
	{
		// Followers on the island don't count against the unbelievers still to come.
		((LevelData)Level.Instance().levelData[3]).followersTarget = 4;
		// The island starts with 20 people, and within 0.1 seconds of one burning the count is 21.
		play(3);
		Assert.Equal(20, named(Constants.PERSON).Length);
		game.HandlePersonCollision(named(Constants.PERSON)[0]);
		Host.Run(0.1f);
		Assert.Equal(21, named(Constants.PERSON).Length);
	}

	[Fact]
	public void RecordIsKeptOnlyWhenBetter()
	{
		// Init runs again after the stored time is set so that the level data picks up the record
		// of 5.
		PlayerPrefs.SetFloat("islandTime0", 5);
		new Level().Init();
		play(0);
		// Eight seconds is slower than the record of 5, so no record line appears and 5 stays
		// stored; three seconds below beats it and replaces it.
		Host.Run(8);
		burnAll();
		Assert.Equal("\nTIME TAKEN 008.00", text("TextGameOver"));
		Assert.Equal(5, PlayerPrefs.GetFloat("islandTime0"));

		play(0);
		Host.Run(3);
		burnAll();
		Assert.Equal("\nTIME TAKEN 003.00\nNEW RECORD!!!!", text("TextGameOver"));
		Assert.Equal(3, PlayerPrefs.GetFloat("islandTime0"));
	}

	[Fact]
	public void SurvivalFollowersChaseBurningOneLoses()
	{
		// On the survival island the followers close in on the ball, and burning one of them ends
		// the game in a loss.
		play(1);
		GameObject follower = alone();
		float before = (follower.transform.position - ball.transform.position).magnitude;
		Host.Run(1);
		Assert.True((follower.transform.position - ball.transform.position).magnitude < before);
		roll(follower);
		Host.Frame();
		Assert.Equal(1, game.followersKilled);
		Assert.True(visible("GUIGameOver"));
	}

	[Fact]
	public void SurvivalOutlastingTheClockWins()
	{
		play(1);
		// Away from the followers, corner to corner, as they close in.
		foreach (float corner in new float[] { 10, -10, 10, -10 })
		{
			ball.transform.position = new Vector3(corner, 0.5f, corner);
			// Four runs of 5.4 seconds make 21.6 seconds of play, enough to outlast this level's
			// clock with nothing burned.
			Host.Run(5.4f);
		}
		Assert.Equal(0, game.followersKilled);
		Assert.True(visible("GUIWellDone"));
	}

	/// <summary>
	/// The first given number of statues are knocked over, and then the ball rolls onto the goal,
	/// which starts the judgement of the roll.
	/// </summary>
	static void bowl(int statues)
	{
		foreach (GameObject moai in named("Moai").Take(statues)) roll(moai);
		roll(named(Constants.GOAL)[0]);
	}

	[Fact]
	public void BowlingCountsStatuesAndJudgesTheRollAfterFiveSeconds()
	{
		play(2);
		bowl(5);
		Assert.Equal(5, game.moaiKilled);
		Assert.StartsWith("STATUES 05/05", text("TextStats"));
		// A pause while the roll is judged holds the judgement back; resume lets it come.
		tap("GUIPause");
		// One second passes paused, then 4.9 seconds running with no result and 0.2 more bring the
		// win, so only unpaused time counts toward the five seconds.
		Host.Run(1);
		tap("GUIResume");
		Host.Run(4.9f);
		Assert.False(visible("GUIWellDone"));
		Host.Run(0.2f);
		Assert.True(visible("GUIWellDone"));
	}

	[Fact]
	public void BowlingNextRollThenGameOverOrAWinOnTheLastRoll()
	{
		play(2);
		bowl(2);
		// The first roll knocks 2 of 5 statues; after judgement the attempt index is 1, the ball
		// is back at the level's start position, and the stats read attempt 02/02.
		Host.Run(5.1f);
		Assert.Equal(1, game.moaiAttempt);
		Assert.StartsWith("STATUES 02/05\nATTEMPTS 02/02", text("TextStats"));
		Assert.Equal(((LevelData)Level.Instance().levelData[2]).startPosition, ball.transform.position);
		Assert.False(ball.isDead);
		roll(named("Moai")[0]);
		Assert.Equal(2, game.moaiKilled);
		// The second roll adds one statue, leaving 2 knocked and 3 standing after the last roll,
		// which ends in game over.
		bowl(0);
		Host.Run(5.1f);
		Assert.True(visible("GUIGameOver"));

		tap("GUITapRetry");
		Assert.Equal(0, game.moaiKilled);
		bowl(3);
		Host.Run(5.1f);
		// After retry the counters are back at zero; 3 statues on the first roll and all the rest
		// on the second give the win.
		foreach (GameObject moai in named("Moai")) roll(moai);
		bowl(0);
		Host.Run(5.1f);
		Assert.Equal(2, game.moaiAttempt);
		Assert.True(visible("GUIWellDone"));
	}

	[Fact]
	public void TimeBonusAddsTenSecondsAndAnotherComesAfterTheInterval()
	{
		play(3);
		// 120 seconds less the 5 seconds run shows 115; the pickup adds 10 for 125 and is removed.
		Host.Run(5);
		Assert.Equal("115", text("TextTimer"));
		roll(named(Constants.TIME)[0]);
		Assert.Equal("125", text("TextTimer"));
		Assert.True(logged("Playing sound time"));
		Assert.Empty(named(Constants.TIME));
		// A pause while the next pickup is due holds it back; resume lets it come.
		ball.transform.position = new Vector3(0, 0.5f, 0);
		tap("GUIPause");
		Host.Run(1);
		tap("GUIResume");
		// One second passes paused and then 10.1 seconds running, which brings exactly one new
		// pickup.
		Host.Run(10.1f);
		Assert.Single(named(Constants.TIME));

		// Game over after a pickup, then retry: the pickups come back with the level.
		roll(named(Constants.TIME)[0]);
		roll(named(Constants.WATER)[0]);
		// A short run lets the fall into the water end the game before retry is tapped.
		Host.Run(0.04f);
		tap("GUITapRetry");
		Assert.Single(named(Constants.TIME));
	}

	[Fact]
	public void TimeUpOnANormalLevelOffersRetry()
	{
		play(0, "HARD");
		// On HARD the clock starts at 45, so 46.1 seconds runs it out and shows 00; retry sets it
		// back to 45.
		Host.Run(46.1f);
		Assert.Equal("00", text("TextTimer"));
		Assert.True(visible("GUITimeUp") && visible("GUITapRetry"));
		Assert.False(visible("GUIPause"));
		Assert.False(visible("GUIWellDone"));
		tap("GUITapRetry");
		Assert.False(visible("GUITimeUp"));
		Assert.Equal("45", text("TextTimer"));
	}

	[Fact]
	public void PauseStopsTheGameResumeGoesOnMenuLeaves()
	{
		play(0);
		Input.acceleration = new Vector3(0, 1, 0);
		Host.Run(1);
		Input.acceleration = Vector3.zero;
		Vector3 velocity = ball.rigidbody.velocity;
		tap("GUIPause");
		// Pausing sets the time scale to 0, so three seconds of running leave the clock and the
		// ball as they were.
		Assert.Equal(0, Time.timeScale);
		Assert.True(visible("GUIResume") && visible("GUIMainMenu"));
		Assert.False(visible("GUIPause"));
		string clock = text("TextTimer");
		Vector3 place = ball.transform.position;
		Host.Run(3);
		Assert.Equal(clock, text("TextTimer"));
		Assert.Equal(place, ball.transform.position);

		tap("GUIResume");
		Assert.Equal(1, Time.timeScale);
		Assert.True(visible("GUIPause"));
		Assert.False(visible("GUIResume") || visible("GUIMainMenu"));
		// After resume the ball has the same velocity it had before the pause.
		Assert.Equal(velocity, ball.rigidbody.velocity);

		tap("GUIPause");
		tap("GUIMainMenu");
		// Leaving for the menu sets the time scale back to 1, so the change to the title scene can
		// happen.
		Assert.Equal(1, Time.timeScale);
		Host.Run(1.1f);
		Assert.Equal("02_Title", Host.scene);
	}

	[Fact]
	public void WaterEndsTheGameWithAnInsultAndRetryRebuildsTheLevel()
	{
		play(0);
		roll(named(Constants.BUILDING)[0]);
		// A hut is burned before the ball drowns so that retry can be shown to rebuild it: three
		// huts, five people, zeroed stats, and the ball back at the origin.
		roll(named(Constants.WATER)[0]);
		Host.Run(0.04f);
		Assert.True(ball.isDead);
		Assert.True(visible("GUIGameOver") && visible("GUITapRetry"));
		Assert.NotEqual("", text("TextGameOver"));
		// The game-over text is an insult with no time in it, unlike the win text.
		Assert.DoesNotContain("TIME", text("TextGameOver"));

		tap("GUITapRetry");
		Assert.False(visible("GUIGameOver") || visible("GUITapRetry"));
		Assert.False(ball.isDead);
		Assert.Equal(new Vector3(0, 0.5f, 0), ball.transform.position);
		Assert.Equal(3, named(Constants.BUILDING).Length);
		Assert.StartsWith("UNBELIEVERS 00/05\nBUILDINGS 00/03", text("TextStats"));
		Assert.Equal(5, named(Constants.PERSON).Length);
	}

	/// <summary>
	/// The counters are forced to their targets and the display is refreshed, which is enough to
	/// bring up the continue tap without burning anything.
	/// </summary>
	static void win()
	{
		game.unbelieversKilled = game.unbelieversTarget;
		game.buildingsDestroyed = game.buildingsTarget;
		game.updateDisplay();
	}

	[Fact]
	public void ContinueUnlocksTheNextIslandAndTheLastLeadsToTheCredits()
	{
		play(0);
		win();
		tap("GUITapContinue");
		// Continuing from the first island stores island1 as 1 and makes 1 the next level.
		Assert.Equal(1, PlayerPrefs.GetInt("island1"));
		Assert.Equal(1, Level.Instance().nextLevel);
		Host.Run(1.1f);
		Assert.Equal("03_LevelSelect", Host.scene);

		// The fourth island is the last one, so continuing from it goes to the credits, and about
		// four seconds later to the title.
		play(3);
		win();
		tap("GUITapContinue");
		Host.Run(1.1f);
		Assert.Equal("06_Complete", Host.scene);
		Assert.Equal("THANK YOU FOR PLAYING\nTHE VOLCANO IS AT PEACE", text("TextCredits"));
		Host.Run(4.1f);
		Assert.Equal("02_Title", Host.scene);
	}
}
