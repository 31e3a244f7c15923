/*
 * Builds every scene in code: Register pairs each scene name with a builder, and each builder
 * makes the objects, adds the game's components and fills the fields those components read. Small
 * helpers create a named, placed, optionally parented object and attach a GUIQuadObj, GUIText,
 * AudioSource or Camera to it. Quad positions and sizes are in the quads' screen-centred space 320
 * units high, text positions are in screen fractions, and other positions are in world units.
 * Level scenes follow their LevelData for the start, targets and layout.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Builds each scene as its scene file would: the objects, their scripts and the fields those read.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Host.Register("01_Audio", audio);
		Host.Register("02_Title", title);
		Host.Register("03_LevelSelect", levelSelect);
		for (int i = 0; i < Level.Instance().levelData.Count; i++)
		{
			// A copy per pass: the lambda would otherwise capture the single loop variable, and
			// every level builder would see its final value, levelData.Count.
			int index = i;
			Host.Register(((LevelData)Level.Instance().levelData[i]).levelName, () => level(index));
		}
		Host.Register("05_loader", loader);
		Host.Register("06_Complete", complete);
		Host.Register("07_Scores", scores);
		Host.Register("test", test);
	}

	static GameObject obj(string name, Vector3 position, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Passing visible false builds the quad hidden; GUIQuadObj then ignores touches on it until
	/// Visible is set.
	/// </summary>
	static GameObject quad(string name, float x, float y, float width, float height, GameObject parent, bool visible = true)
	{
		GUIQuadObj quad = obj(name, new Vector3(x, y, 0), parent).AddComponent<GUIQuadObj>();
		quad.width = width;
		quad.height = height;
		quad.Visible = visible;
		return quad.gameObject;
	}

	/// <summary>A text at a place given in screen fractions, as GUIText keeps it.</summary>
	static GUIText text(string name, float x, float y, GameObject parent, string content = "")
	{
		GUIText text = obj(name, new Vector3(x, y, 0), parent).AddComponent<GUIText>();
		text.text = content;
		return text;
	}

	static AudioSource sound(string name, GameObject parent)
	{
		return obj(name, Vector3.zero, parent).AddComponent<AudioSource>();
	}

	static Camera camera(Vector3 position, Vector3 euler)
	{
		GameObject go = obj("Main Camera", position);
		go.transform.rotation = Quaternion.Euler(euler);
		return go.AddComponent<Camera>();
	}

	static SoapMoreGames moreGames()
	{
		SoapMoreGames overlay = new GameObject("SoapMoreGames").AddComponent<SoapMoreGames>();
		// The overlay's page is a local file beside the program, passed as a file URI.
		overlay.url = new Uri(Path.Combine(AppContext.BaseDirectory, "MoreGames", "index.htm")).AbsoluteUri;
		overlay.texCloseButton = new Texture2D(64, 64);
		overlay.texCloseButton.name = "close";
		overlay.widthCloseButton = 32;
		overlay.posCloseButton = new Vector2(Screen.width - 32, 32);
		return overlay;
	}

	static void audio()
	{
		GameObject manager = obj("AudioManager", Vector3.zero);
		manager.AddComponent<AudioManager>();
		// Yes and No sit side by side, 200 units apart, over a full-screen background that
		// AudioYesNoFixes receives.
		quad("GUIYes", -100, 0, 160, 80, manager).AddComponent<GUIYes>().click = sound("click", manager);
		quad("GUINo", 100, 0, 160, 80, manager).AddComponent<GUINo>();
		manager.AddComponent<AudioYesNoFixes>().background = quad("Background", 0, 0, 480, 320, manager).transform;
		moreGames();
	}

	static void title()
	{
		GameObject go = obj("TitleManager", Vector3.zero);
		TitleManager manager = go.AddComponent<TitleManager>();
		manager.lavaball = obj(Constants.PLAYER, new Vector3(0, 1, -5)).AddComponent<Rigidbody>();
		manager.ground = obj("Ground", new Vector3(0, 0, -5)).transform;
		manager.click = sound("click", go);
		manager.music = sound("music", go);
		manager.spriteManager = obj("SpriteManager", Vector3.zero).AddComponent<SpriteManager>();
		// The camera sits at (0, 3, -12), tipped down 10 degrees, behind the ball and ground
		// placed at z -5.
		camera(new Vector3(0, 3, -12), new Vector3(10, 0, 0));
		quad("GUITitle", 0, 90, 320, 80, go).AddComponent<GUITitle>();
		quad("GUIPlay", 150, -60, 120, 60, go).AddComponent<GUIPlay>();
		quad("GUITimes", -150, -60, 120, 60, go).AddComponent<GUITimes>();
		quad("GUISoap", 0, -130, 200, 40, go).AddComponent<GUISoap>();
		string[] difficulties = { "EASY", "MEDIUM", "HARD" };
		// Difficulty quads go at x = (i - 1) * 150, that is -150, 0 and 150 at y -60, so EASY and
		// HARD take the places of GUITimes and GUIPlay.
		for (int i = 0; i < difficulties.Length; i++)
			quad(difficulties[i], (i - 1) * 150, -60, 120, 60, go).AddComponent<GUIDifficulty>().difficulty = difficulties[i];
	}

	static void levelSelect()
	{
		GameObject go = obj("LevelSelectManager", Vector3.zero);
		LevelSelectManager manager = go.AddComponent<LevelSelectManager>();
		manager.click = sound("click", go);
		manager.guiTextPrefab = obj("IslandLabel", Vector3.zero).AddComponent<GUIText>();
		Host.MakePrefab(manager.guiTextPrefab.gameObject);
		manager.prefabSmoke = obj("Smoke", Vector3.zero);
		manager.prefabSmoke.AddComponent<ParticleEmitter>();
		Host.MakePrefab(manager.prefabSmoke);
		camera(Vector3.zero, Vector3.zero);
		// The islands lie on a ring around the camera, 40 degrees apart.
		for (int i = 0; i < Level.Instance().levelData.Count; i++)
		{
			// Island i sits 12 units out at 200 + 40i degrees, with sin giving x and cos giving z:
			// island 0 lands near (-4.1, 0, -11.3), and four levels fill 200 to 320 degrees.
			float angle = (200 + 40 * i) * Mathf.Deg2Rad;
			obj("Island" + i, new Vector3(12 * (float)Math.Sin(angle), 0, 12 * (float)Math.Cos(angle))).AddComponent<Island>().id = i;
		}
		quad("GUIHome", -200, 130, 60, 40, go).AddComponent<GUIHome>();
	}

	static void level(int index)
	{
		LevelData data = (LevelData)Level.Instance().levelData[index];
		GameObject go = obj("GameManager", Vector3.zero);
		GameManager manager = go.AddComponent<GameManager>();
		GameObject gui = obj("GUI", Vector3.zero, go);
		manager.guiContainer = gui;
		manager.guiIntroContainer = obj("GUIIntro", Vector3.zero, gui);
		quad("GUIIntroPanel", 0, 0, 480, 320, manager.guiIntroContainer).AddComponent<GUIIntroPanel>();
		quad("GUITiltGraphic", 0, -100, 160, 60, manager.guiIntroContainer).AddComponent<GUITiltGraphic>();
		manager.background = quad("Background", 0, 0, 480, 320, gui);
		quad("GUIPause", 0, 0, 50, 40, gui).AddComponent<GUIPause>();
		quad("GUIResume", 0, 30, 160, 50, gui).AddComponent<GUIResume>();
		quad("GUIMainMenu", 0, -40, 160, 50, gui).AddComponent<GUIMainMenu>();
		// GameOver, TapRetry, TimeUp, WellDone and TapContinue start hidden and share two spots: y
		// 50 for the message and y -70 for the prompt.
		quad("GUIGameOver", 0, 50, 320, 100, gui, false).AddComponent<GUIGameOver>();
		quad("GUITapRetry", 0, -70, 200, 50, gui, false).AddComponent<GUITapRetry>();
		quad("GUITimeUp", 0, 50, 320, 100, gui, false).AddComponent<GUITimeUp>();
		quad("GUIWellDone", 0, 50, 320, 100, gui, false).AddComponent<GUIWellDone>();
		quad("GUITapContinue", 0, -70, 200, 50, gui, false).AddComponent<GUITapContinue>();
		quad("GUIBackground", 0, 0, 480, 320, gui).AddComponent<GUIBackground>();
		manager.textStats = text("TextStats", 0.02f, 0.98f, gui);
		manager.textTimer = text("TextTimer", 0.9f, 0.98f, gui);
		manager.textGameOver = text("TextGameOver", 0.5f, 0.4f, gui);
		manager.textDescription = text("TextDescription", 0.5f, 0.6f, gui);
		manager.click = sound("click", go);
		manager.screams = new AudioSource[] { sound("scream1", go), sound("scream2", go), sound("scream3", go) };
		manager.sfxWellDone = sound("welldone", go);
		manager.sfxTime = sound("time", go);
		manager.sfxFire = sound("fire", go);
		manager.spriteManagerDynamic = obj("SpriteManagerDynamic", Vector3.zero).AddComponent<SpriteManager>();
		manager.spriteManagerStatic = obj("SpriteManagerStatic", Vector3.zero).AddComponent<SpriteManager>();

		// The ball must carry the name Constants.PLAYER, because Hut, Moai and show all look it up
		// by that name.
		GameObject ball = obj(Constants.PLAYER, data.startPosition);
		manager.player = ball.AddComponent<Lavaball>();
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<SphereCollider>();

		// The camera starts 20 units straight above the start, looking down; the bowling branch
		// then tilts it to 30 degrees.
		manager.mainCamera = camera(data.startPosition + new Vector3(0, 20, 0), new Vector3(90, 0, 0));
		FollowCamera follow = manager.mainCamera.gameObject.AddComponent<FollowCamera>();
		// A moaiTarget above zero builds the bowling layout; otherwise FollowCamera tracks the
		// ball and people get a waypoint ring.
		if (data.moaiTarget > 0)
		{
			// Bowling: the skittle camera looks down the lane from behind the ball.
			manager.mainCamera.transform.rotation = Quaternion.Euler(new Vector3(30, 0, 0));
			SkittleCamera skittle = manager.mainCamera.gameObject.AddComponent<SkittleCamera>();
			skittle.target = ball.transform;
			skittle.height = 6;
			skittle.distance = 10;
			skittle.min = -20;
			skittle.max = -4;
			// Statue places are written as x,z text, one at the front and two rows behind it;
			// moaiTarget takes that many of them in this order.
			string[] rows = { "0,3", "-0.6,4", "0.6,4", "-1.2,5", "1.2,5" };
			for (int i = 0; i < data.moaiTarget; i++)
			{
				string[] xz = rows[i].Split(',');
				GameObject moai = obj("Moai", new Vector3(float.Parse(xz[0]), 1.5f, float.Parse(xz[1])));
				moai.AddComponent<BoxCollider>().size = new Vector3(1, 3, 1);
				moai.AddComponent<Moai>();
			}
			// The goal trigger is 20 wide at z 9, beyond the last row at z 5, so a roll that
			// passes the statues reaches it.
			GameObject goal = obj(Constants.GOAL, new Vector3(0, 1, 9));
			BoxCollider goalBox = goal.AddComponent<BoxCollider>();
			goalBox.size = new Vector3(20, 4, 2);
			goalBox.isTrigger = true;
		}
		else
		{
			follow.target = ball.transform;
			// People walk a ring of waypoints around the ball's start.
			Waypoint[] ring = new Waypoint[8];
			for (int i = 0; i < ring.Length; i++)
			{
				// Eight waypoints stand 45 degrees apart, 5 units from the start and half a unit
				// below it.
				float angle = i * Mathf.PI / 4;
				ring[i] = obj("Waypoint" + i, data.startPosition + new Vector3(5 * (float)Math.Sin(angle), -0.5f, 5 * (float)Math.Cos(angle))).AddComponent<Waypoint>();
				ring[i].id = i;
			}
			// Each waypoint links to its neighbours both ways round, and the modulo wraps the
			// ends, so waypoint 0 links to 1 and 7.
			for (int i = 0; i < ring.Length; i++)
				ring[i].connections = new Waypoint[] { ring[(i + 1) % ring.Length], ring[(i + ring.Length - 1) % ring.Length] };
		}
		Vector3[] trees = { new Vector3(8, 0, 8), new Vector3(-8, 0, 7), new Vector3(7, 0, -9) };
		foreach (Vector3 position in trees) obj(Constants.TREE, position).AddComponent<Tree>();
		// Huts stand 8 units out at 45, 165 and 285 degrees; the first island's buildingsTarget of
		// 3 uses all three places, and a level with 0 gets none.
		for (int i = 0; i < data.buildingsTarget; i++)
		{
			float angle = (45 + 120 * i) * Mathf.Deg2Rad;
			GameObject hut = obj(Constants.BUILDING, new Vector3(8 * (float)Math.Sin(angle), 1, 8 * (float)Math.Cos(angle)));
			hut.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
			hut.AddComponent<Hut>();
		}
		// The island ends 12 units out from its middle; the sea lies all around.
		Vector3[] sea = { new Vector3(15, 0, 0), new Vector3(-15, 0, 0), new Vector3(0, 0, 15), new Vector3(0, 0, -15) };
		foreach (Vector3 position in sea)
		{
			GameObject water = obj(Constants.WATER, position + new Vector3(0, 0.5f, 0));
			// Each sea box is 6 thick, so with its middle 15 out it covers 12 to 18. The x boxes
			// run 36 along z and the z boxes 36 along x, so the four overlap at the corners.
			water.AddComponent<BoxCollider>().size = position.x != 0 ? new Vector3(6, 4, 36) : new Vector3(36, 4, 6);
		}
	}

	static void loader()
	{
		GameObject go = obj("LoadScreenManager", Vector3.zero);
		go.AddComponent<LoadScreenManager>().textMessage = text("TextMessage", 0.5f, 0.5f, go);
		quad("GUILoading", 170, 120, 100, 40, go).AddComponent<GUILoading>();
	}

	static void complete()
	{
		GameObject go = obj("CreditsManager", Vector3.zero);
		go.AddComponent<CreditsManager>();
		text("TextCredits", 0.5f, 0.6f, go, "THANK YOU FOR PLAYING\nTHE VOLCANO IS AT PEACE");
		// The full-screen GUIComplete quad takes any tap on the credits.
		quad("GUIComplete", 0, 0, 480, 320, go).AddComponent<GUIComplete>().click = sound("click", go);
	}

	static void scores()
	{
		GameObject go = obj("ScoreManager", Vector3.zero);
		ScoreManager manager = go.AddComponent<ScoreManager>();
		manager.textScores = text("TextScores", 0.3f, 0.8f, go);
		manager.click = sound("click", go);
		quad("Background", 0, 0, 480, 320, go);
		// Scores uses GUIComplete as a smaller button at the bottom, sharing the manager's click
		// sound.
		quad("GUIComplete", 0, -130, 160, 40, go).AddComponent<GUIComplete>().click = manager.click;
	}

	static void test()
	{
		obj("test", Vector3.zero).AddComponent<test>();
		moreGames();
		camera(Vector3.zero, Vector3.zero).gameObject.AddComponent<MouseLook>();
	}
}
