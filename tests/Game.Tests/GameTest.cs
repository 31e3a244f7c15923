using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine and fresh game statics, with its own saved preferences, and
/// plays through the scenes the Example builds.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Host.Reset();
		Host.output = line => { };
		Random.seed = 7;
		PlayerPrefs.path = Path.GetTempFileName();
		new Level().Init();
		AudioManager.soundEnabled = true;
		Island.reset();
		SoapMoreGames.texture = null;
		SoapMoreGames.rectangles = null;
		Scenes.Register();
	}

	protected static void load(string scene)
	{
		Host.Load(scene);
		Host.Frame();
	}

	/// <summary>A tap at a quad's place, as a finger on the screen.</summary>
	protected static void tap(string name)
	{
		Vector3 p = GameObject.Find(name).transform.position;
		Host.Tap(new Vector2(Screen.width / 2f + p.x * Screen.height / 320f, Screen.height / 2f + p.y * Screen.height / 320f));
	}

	protected static GameManager game { get { return GameManager.Instance; } }
	protected static Lavaball ball { get { return GameManager.Instance.player; } }

	/// <summary>Opens a level as level select does and taps its intro away.</summary>
	protected static void play(int level, string difficulty = null)
	{
		Level.Instance().currentLevel = level;
		Level.Instance().difficulty = difficulty;
		// What GameManager clears when its scene is left.
		Waypoint.reset();
		Tree.reset();
		Hut.DestroyAll();
		load(((LevelData)Level.Instance().levelData[level]).levelName);
		tap("GUIIntroPanel");
	}

	/// <summary>Puts the ball on the object, as steering it there would, and lets the contact happen.</summary>
	protected static void roll(GameObject target)
	{
		ball.transform.position = target.transform.position;
		Host.Frame();
	}

	protected static GameObject[] named(string name)
	{
		return Host.objects.Where(go => go.name == name && go.collider != null).ToArray();
	}

	/// <summary>A person with nobody else close enough to burn with it.</summary>
	protected static GameObject alone()
	{
		GameObject[] people = named(Constants.PERSON);
		return people.First(p => people.Count(q => (q.transform.position - p.transform.position).sqrMagnitude < 2) == 1);
	}

	protected static bool visible(string name)
	{
		GameObject go = GameObject.Find(name);
		return go != null && go.GetComponent<GUIQuadObj>().Visible;
	}

	protected static bool logged(string line)
	{
		return Host.log.Contains(line);
	}

	protected static string text(string name)
	{
		return GameObject.Find(name).GetComponent<GUIText>().text;
	}
}
