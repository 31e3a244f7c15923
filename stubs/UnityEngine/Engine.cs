// Stand-in for the Unity engine: time, screen, application, saved preferences, input, audio, text,
// textures, web requests and immediate-mode GUI, as far as the game calls them. Effects (a log line,
// a sound, an opened link, a loaded scene) each print one line; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
		public static float fixedDeltaTime = Host.frameTime;
		public static int frameCount;
	}

	public static class Screen
	{
		public static int width = 480, height = 320;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static bool isEditor = false;
		public static NetworkReachability internetReachability;

		/// <summary>The scene loads at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.s_pendingLoad = name; }

		public static void OpenURL(string url) { Host.print("Opening URL " + url); }
	}

	/// <summary>Kept in the file that path names, one "key=value" a line, so that a later start sees them.</summary>
	public static class PlayerPrefs
	{
		public static string path = "playerprefs.txt";

		static Dictionary<string, string> read()
		{
			if (!File.Exists(path)) return new Dictionary<string, string>();
			return File.ReadAllLines(path).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
		}

		static void write(string key, string value)
		{
			Dictionary<string, string> prefs = read();
			prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static int GetInt(string key)
		{
			string value;
			return read().TryGetValue(key, out value) ? int.Parse(value, CultureInfo.InvariantCulture) : 0;
		}

		public static float GetFloat(string key)
		{
			string value;
			return read().TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : 0;
		}

		public static void SetInt(string key, int value) { write(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { write(key, value.ToString("R", CultureInfo.InvariantCulture)); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId, tapCount;
		public Vector2 position, deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
	}

	/// <summary>Fed by the host: this frame's touches, the tilt and the mouse.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration, mousePosition;
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.print(message == null ? "Null" : message.ToString()); }
	}

	public class AudioSource : Behaviour
	{
		public void Play() { Host.print("Playing sound " + name); }
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public float lineSpacing = 1;
	}

	public class ParticleEmitter : Component
	{
	}

	/// <summary>Editor drawing: nothing is drawn.</summary>
	public static class Gizmos
	{
		public static Color color;
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Reads a file:// or http:// address at once; a coroutine that yields it goes on next frame.</summary>
	public class WWW
	{
		byte[] m_bytes = new byte[0];
		public string url, error;

		public WWW(string url)
		{
			this.url = url;
			try
			{
				if (url.StartsWith("file://")) m_bytes = File.ReadAllBytes(new Uri(url).LocalPath);
				else using (HttpClient client = new HttpClient()) m_bytes = client.GetByteArrayAsync(url).Result;
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}

		public string data { get { return Encoding.UTF8.GetString(m_bytes); } }

		/// <summary>The PNG's size, read from its header; the pixels are not decoded.</summary>
		public Texture2D texture
		{
			get
			{
				bool png = m_bytes.Length >= 24 && m_bytes[1] == 'P' && m_bytes[2] == 'N' && m_bytes[3] == 'G';
				Texture2D texture = png ? new Texture2D(bigEndian(16), bigEndian(20)) : new Texture2D(8, 8);
				texture.name = Path.GetFileName(url);
				return texture;
			}
		}

		int bigEndian(int at) { return m_bytes[at] << 24 | m_bytes[at + 1] << 16 | m_bytes[at + 2] << 8 | m_bytes[at + 3]; }
	}

	public class GUIStyle
	{
	}

	/// <summary>Records what OnGUI draws this frame; a button is pressed by a touch that begins inside it.</summary>
	public static class GUI
	{
		public class Item
		{
			public string what;
			public Rect rect;
			public float alpha;
		}

		public static List<Item> s_items = new List<Item>();
		public static Color color = Color.white;
		public static Matrix4x4 matrix;

		static void draw(string what, Rect rect) { s_items.Add(new Item { what = what, rect = rect, alpha = color.a }); }

		public static void DrawTexture(Rect rect, Texture2D texture) { draw("texture " + texture.name, rect); }

		public static bool Button(Rect rect, string text, GUIStyle style) { return button("button " + text, rect); }
		public static bool Button(Rect rect, Texture2D image, GUIStyle style) { return button("button " + image.name, rect); }

		static bool button(string what, Rect rect)
		{
			draw(what, rect);
			return Input.touches.Any(t => t.phase == TouchPhase.Began && rect.Contains(new Vector2(t.position.x, Screen.height - t.position.y)));
		}
	}

	public static class GUIUtility
	{
		/// <summary>Rotates what is drawn next: nothing is drawn here, so it only keeps the matrix.</summary>
		public static void RotateAroundPivot(float angle, Vector2 pivot) { }
	}
}
