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
		PlayerPrefs.path = Path.GetTempFileName();
		new Level().Init();
		AudioManager.soundEnabled = true;
		Island.reset();
		Waypoint.reset();
		Tree.reset();
		Hut.DestroyAll();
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
