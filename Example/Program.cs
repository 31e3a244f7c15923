/*
 * Drives the game from a console: Main sets up the prefs file, registers the scenes, loads the
 * first one and runs a frame, then hands each input line to Run. Run turns commands into taps,
 * swipes, tilt, mouse position or waited time through Host and Input. find turns a name into
 * screen pixels, and show prints what the current scene holds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: loads the first scene (01_Audio, or the one named), then runs one command a line from
/// standard input until it ends. See README.md for the commands.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		// Set before Scenes.Register, because its use of the level table reads saved best times
		// from this file.
		PlayerPrefs.path = Environment.GetEnvironmentVariable("LAVABALL_PREFS") ?? "playerprefs.txt";
		Host.Reset();
		// As a phone on a wireless network, so the sound scene opens the more-games overlay.
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Scenes.Register();
		string first = args.Length > 0 ? args[0] : "01_Audio";
		// A level opened first plays its own data, as if chosen on level select.
		for (int i = 0; i < Level.Instance().levelData.Count; i++)
			if (((LevelData)Level.Instance().levelData[i]).levelName == first) Level.Instance().currentLevel = i;
		Host.Load(first);
		// One frame runs before any command is read, so a first tap or show sees what that frame
		// built and drew.
		Host.Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Runs of spaces collapse into one, and a line starting with # is skipped.
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			try
			{
				Run(words);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				// Only unreadable numbers and missing arguments land here; any other exception
				// ends the program.
				Console.WriteLine("Usage: tap NAME | touch X Y | swipe DX [X Y] | tilt X Y | mouse X Y | wait SECONDS | show");
			}
		}
	}

	static float number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	public static void Run(string[] words)
	{
		switch (words[0])
		{
			case "tap":
				// The rest of the line is the name, so tap Main Camera finds an object whose name
				// has a space.
				string name = string.Join(" ", words.Skip(1));
				Vector2? point = find(name);
				if (point == null) Console.WriteLine("Nothing named " + name + " on screen");
				else Host.Tap(point.Value);
				break;
			case "touch":
				Host.Tap(new Vector2(number(words[1]), number(words[2])));
				break;
			case "swipe":
				// From the point given, else low on the screen, clear of what a tap would pick, over ten frames.
				float dx = number(words[1]) / 10;
				// The default start centres the swipe: swipe 200 on the 480 by 320 screen gives dx
				// 20, a start at (140, 64) and an end at (340, 64).
				Vector2 at = words.Length > 3 ? new Vector2(number(words[2]), number(words[3])) : new Vector2(Screen.width / 2f - dx * 5, Screen.height / 5f);
				Host.Touch(new Touch { position = at, phase = TouchPhase.Began });
				for (int i = 1; i <= 10; i++)
					Host.Touch(new Touch { position = new Vector2(at.x + dx * i, at.y), deltaPosition = new Vector2(dx, 0), phase = i < 10 ? TouchPhase.Moved : TouchPhase.Ended });
				// Eleven frame times pass, one for the Began touch and one for each of the ten
				// after it.
				Host.Run(11 * Host.frameTime);
				break;
			case "tilt":
				Input.acceleration = new Vector3(number(words[1]), number(words[2]), 0);
				break;
			case "mouse":
				Input.mousePosition = new Vector3(number(words[1]), number(words[2]), 0);
				break;
			case "wait":
				Host.Run(number(words[1]));
				break;
			case "show":
				show();
				break;
			default:
				Console.WriteLine("Unknown command " + words[0]);
				break;
		}
	}

	/// <summary>Where a tap meets the named quad, OnGUI button or scene object, in screen pixels.</summary>
	static Vector2? find(string name)
	{
		// Checked in order: an object with a GUIQuadObj, then any other scene object projected
		// through the main camera, then the last OnGUI button drawn with that label.
		GameObject go = GameObject.Find(name);
		if (go != null && go.GetComponent<GUIQuadObj>() != null)
		{
			// Quads live in a screen-centred space 320 units high, and unit scales that back to
			// pixels: a quad at (150, -60) on a 480 by 320 screen is touched at (390, 100).
			float unit = Screen.height / 320f;
			return new Vector2(Screen.width / 2f + go.transform.position.x * unit, Screen.height / 2f + go.transform.position.y * unit);
		}
		if (go != null && Camera.main != null) return Camera.main.WorldToScreenPoint(go.transform.position);
		GUI.Item item = GUI.s_items.LastOrDefault(i => i.what == "button " + name);
		if (item == null) return null;
		// GUI rects count y down from the top while touches count up from the bottom, hence the
		// flip.
		return new Vector2(item.rect.x + item.rect.width / 2, Screen.height - item.rect.y - item.rect.height / 2);
	}

	static void show()
	{
		Console.WriteLine("== scene " + Host.scene + ", time " + Time.time.ToString("0.00"));
		foreach (GameObject go in Host.objects)
		{
			GUIQuadObj quad = go.GetComponent<GUIQuadObj>();
			if (quad != null && quad.Visible) Console.WriteLine("quad " + go.name + " at " + (Vector2)go.transform.position + (quad.Enabled ? "" : " (disabled)"));
			GUIText text = go.GetComponent<GUIText>();
			if (text != null && text.enabled && text.text != "")
				Console.WriteLine("text " + go.name + " at " + new Vector2(go.transform.position.x * Screen.width, go.transform.position.y * Screen.height) + ": " + text.text.Replace("\n", " | "));
		}
		// Each GUI draw is printed with the point a touch command would need to press it, using
		// the same flip as find.
		foreach (GUI.Item item in GUI.s_items)
			Console.WriteLine("gui " + item.what + " at " + item.rect + " alpha " + item.alpha.ToString("0.00") + ", touch " + (item.rect.x + item.rect.width / 2).ToString("0") + " " + (Screen.height - item.rect.y - item.rect.height / 2).ToString("0"));
		GameObject ball = GameObject.Find(Constants.PLAYER);
		if (ball != null) Console.WriteLine("ball at " + ball.transform.position + ", turned " + ball.transform.eulerAngles);
		// Water sprites are only counted; every other sprite with a client is listed with its
		// animation and frame.
		int water = 0;
		foreach (SpriteManager manager in UnityEngine.Object.FindObjectsOfType(typeof(SpriteManager)))
		{
			foreach (Sprite sprite in manager.sprites)
			{
				if (sprite.client == null) continue;
				if (sprite.client.name == Constants.WATER) water++;
				else Console.WriteLine("sprite " + sprite.client.name + " at " + sprite.client.transform.position + (sprite.animation != null ? " playing " + sprite.animation.name + " frame " + sprite.frame : ""));
			}
		}
		if (water > 0) Console.WriteLine("water tiles " + water);
	}
}
