/*
 * Walks the menu scenes — the sound choice, the title, difficulty choice, the loader, level
 * select, best times and the more-games view — by tapping named quads or screen points and then
 * checking the preferences, static state, log lines and the scene the host ends in.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void SoundChoiceSetsSoundAndGoesToTitle()
	{
		load("01_Audio");
		// Choosing no turns sound off before the click would play, so no click is logged; choosing
		// yes logs it.
		tap("GUINo");
		Assert.False(AudioManager.soundEnabled);
		Assert.False(logged("Playing sound click"));
		Assert.Equal("02_Title", Host.scene);

		load("01_Audio");
		tap("GUIYes");
		Assert.True(AudioManager.soundEnabled);
		Assert.True(logged("Playing sound click"));
		Assert.Equal("02_Title", Host.scene);
	}

	[Fact]
	public void MoreGamesLoadsNearestImagePlacesAreasAndCloses()
	{
		load("test");
		Host.Run(1);
		// The safe area is 416 x 196: the 480 x 320 image, not the last one, fits it best.
		Assert.Equal(480, SoapMoreGames.texture.width);
		// In the 480-wide image there are two areas; the second starts at x = 240 and is 196 high.
		Assert.Equal(2, SoapMoreGames.rectangles.Length);
		Assert.Equal(93, SoapMoreGames.rectangles[0].x, 0);
		Assert.Equal(240, SoapMoreGames.rectangles[1].x, 0);
		Assert.Equal(196, SoapMoreGames.rectangles[1].height, 0);
		// After one second the view has faded in to an alpha above 0.9.
		Assert.True(GUI.s_items[0].alpha > 0.9f);

		// The point (300, 160) lies inside the second area, so its link opens.
		Host.Tap(new Vector2(300, 160));
		Assert.True(logged("Opening URL http://www.studio.example/games/second/"));
		// A tap 32 pixels in from the top-right corner closes the view, and after one second it
		// has faded out and no GUI items remain.
		Host.Tap(new Vector2(Screen.width - 32, Screen.height - 32));
		Assert.True(logged("Closed More Games View"));
		Host.Run(1);
		Assert.Empty(GUI.s_items);
	}

	[Fact]
	public void MoreGamesPageThatFailsToLoadShowsNothing()
	{
		load("test");
		SoapMoreGames.node.url = "file:///nowhere/index.htm";
		// Loading is restarted with a page that cannot be read; texture and areas stay null, as
		// the base constructor left them.
		SoapMoreGames.Load(new Rect(0, 0, 400, 300));
		Host.Run(1);
		Assert.Contains(Host.log, line => line.StartsWith("ERROR: "));
		Assert.Null(SoapMoreGames.texture);
		Assert.Null(SoapMoreGames.rectangles);
	}

	[Fact]
	public void TitleSpinsShakesRunsAndPlacesPlayForTheAspect()
	{
		// With the screen 568 wide, the play quad sits at 150 × 568 / 480 ≈ 177.5 on x, so its
		// place scales with the width against a 480 base.
		Screen.width = 568;
		load("02_Title");
		Vector3 ground = GameObject.Find("Ground").transform.eulerAngles;
		Host.Run(1);
		Assert.NotEqual(0, GameObject.Find(Constants.PLAYER).rigidbody.angularVelocity.magnitude, 3);
		Assert.NotEqual(ground, GameObject.Find("Ground").transform.eulerAngles);
		// The first sprite of the first sprite manager found is the running figure; after one
		// second it plays Run and has moved past frame 0.
		Sprite runner = Object.FindObjectsOfType(typeof(SpriteManager)).Cast<SpriteManager>().First().sprites[0];
		Assert.Equal("Run", runner.animation.name);
		Assert.NotEqual(0, runner.frame);
		Assert.Equal(150 * 568 / 480f, GameObject.Find("GUIPlay").transform.position.x, 2);

		tap("GUISoap");
		Assert.True(logged("Opening URL http://www.studio.example/games/"));
	}

	[Fact]
	public void DifficultyChoiceIsStoredAndLeadsToLevelSelect()
	{
		load("02_Title");
		tap("GUIPlay");
		Assert.True(visible("EASY") && visible("MEDIUM") && visible("HARD"));
		// Tapping play swaps the title buttons for the three difficulty quads.
		Assert.False(visible("GUIPlay") || visible("GUITimes") || visible("GUISoap") || visible("GUITitle"));
		tap("MEDIUM");
		Assert.Equal("MEDIUM", Level.Instance().difficulty);
		// Choosing a difficulty goes through the loader first, and level select comes up after
		// about a second.
		Assert.Equal("05_loader", Host.scene);
		Host.Run(1.1f);
		Assert.Equal("03_LevelSelect", Host.scene);
	}

	[Fact]
	public void LoaderShowsMessageThenOpensNextScene()
	{
		LoadScreenManager.message = "ON THE WAY";
		LoadScreenManager.nextLevel = "07_Scores";
		load("05_loader");
		Assert.Equal("ON THE WAY", text("TextMessage"));
		Vector3 start = GameObject.Find("GUILoading").transform.position;
		// At 0.3 seconds the loading graphic is still shown and has moved; by 1.1 seconds the next
		// scene is open.
		Host.Run(0.3f);
		Assert.True(visible("GUILoading"));
		Assert.NotEqual(start, GameObject.Find("GUILoading").transform.position);
		Host.Run(0.8f);
		Assert.Equal("07_Scores", Host.scene);
	}

	/// <summary>
	/// Collects the texts of the labels the level select spawns for each island, in the order the
	/// host holds them.
	/// </summary>
	static string[] labels()
	{
		return Host.objects.Where(go => go.name == "IslandLabel(Clone)").Select(go => go.GetComponent<GUIText>().text).ToArray();
	}

	static void tapIsland(int id)
	{
		Host.Tap(Camera.main.WorldToScreenPoint(GameObject.Find("Island" + id).transform.position));
	}

	[Fact]
	public void LevelSelectMarksLocksFacesNextIslandTurnsAndOpensALevel()
	{
		// With island1 set, the first two islands are open; the other two carry the © prefix on
		// their labels.
		PlayerPrefs.SetInt("island1", 1);
		load("03_LevelSelect");
		Host.Run(0.5f);
		Assert.Equal(new[] { "HUT ISLAND", "TEMPLE ISLAND", "© STATUE ISLAND", "© CROWD ISLAND" }, labels());
		Assert.Equal(2, Host.objects.Count(go => go.name == "Smoke(Clone)"));
		Vector3 facing = Camera.main.WorldToScreenPoint(GameObject.Find("Island1").transform.position);
		// The camera turns to face Island1, putting it at the horizontal middle of the screen.
		Assert.Equal(Screen.width / 2f, facing.x, 0);

		// A swipe that begins on an unlocked island turns the view and opens nothing.
		Quaternion before = Camera.main.transform.rotation;
		Host.Touch(new Touch { position = facing, phase = TouchPhase.Began });
		// Five moves of 80 pixels each, 400 in all, turn the view without opening the island the
		// swipe began on.
		for (int i = 0; i < 5; i++) Host.Touch(new Touch { position = facing, deltaPosition = new Vector2(80, 0), phase = TouchPhase.Moved });
		Host.Touch(new Touch { position = facing, phase = TouchPhase.Ended });
		Host.Run(0.3f);
		Assert.NotEqual(before, Camera.main.transform.rotation);
		Assert.Equal("03_LevelSelect", Host.scene);

		tapIsland(1);
		Host.Frame();
		Assert.Equal(1, Level.Instance().currentLevel);
		Assert.Equal("05_loader", Host.scene);
		// Tapping the unlocked island sets it as the current level and goes through the loader,
		// showing that level's description there.
		Assert.Equal("04_Level2", LoadScreenManager.nextLevel);
		Assert.Equal(((LevelData)Level.Instance().levelData[1]).description, text("TextMessage"));

		load("03_LevelSelect");
		Host.Run(0.5f);
		tap("GUIHome");
		Host.Run(1.1f);
		Assert.Equal("02_Title", Host.scene);
	}

	[Fact]
	public void LockedIslandIgnoresATap()
	{
		load("03_LevelSelect");
		Host.Run(0.5f);
		tapIsland(2);
		Assert.Equal("03_LevelSelect", Host.scene);
		// A tap on the locked third island leaves both the scene and the current level unchanged.
		Assert.Equal(0, Level.Instance().currentLevel);
	}

	[Fact]
	public void BestTimesListEachLevelAndGoBack()
	{
		PlayerPrefs.SetFloat("islandTime0", 42.5f);
		// Init runs again so that the stored 42.5 reaches the level data; it is listed as 42.50,
		// and a level with no time as 00.00.
		new Level().Init();
		load("02_Title");
		tap("GUITimes");
		Host.Run(1.1f);
		Assert.Equal("07_Scores", Host.scene);
		Assert.StartsWith("42.50 HUT ISLAND\n00.00 TEMPLE ISLAND\n", text("TextScores"));
		tap("GUIComplete");
		Host.Run(1.1f);
		Assert.Equal("02_Title", Host.scene);
	}
}
