// Stand-in for the Unity engine: the frame loop, and the host-side surface (not Unity's) with which
// the Example and the tests register scene builders, load scenes, run frames and feed input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Where each printed effect goes; every line is also kept in log.</summary>
		public static Action<string> output = Console.WriteLine;
		public static List<string> log = new List<string>();
		public static string scene;
		public const float frameTime = 0.02f;

		static Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
		static Queue<Touch[]> s_input = new Queue<Touch[]>();
		static Dictionary<string, Type> s_types = new Dictionary<string, Type>();
		static Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
		// The clock in double, so that a due time a whole number of frames away falls on its frame.
		internal static double s_clock;
		internal static bool s_building;
		internal static string s_pendingLoad;
		internal static List<Object> s_destroys = new List<Object>();
		internal static List<Invocation> s_invokes = new List<Invocation>();
		internal static List<Routine> s_routines = new List<Routine>();

		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double due, repeat;
		}

		internal class Routine
		{
			public MonoBehaviour target;
			public IEnumerator routine;
			public double until;
			public int frame;

			public bool ready { get { return frame != Time.frameCount && s_clock + 1e-6 >= until; } }

			public bool step()
			{
				frame = Time.frameCount;
				try
				{
					if (!routine.MoveNext()) return false;
				}
				catch (Exception e)
				{
					print("Exception: " + e.Message);
					return false;
				}
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				// Only WaitForSeconds delays a routine. Any other yielded value, null included,
				// lets it resume on the next frame, whereas Unity resumes WaitForEndOfFrame later
				// in the same frame.
				until = wait != null ? s_clock + wait.seconds : 0;
				return true;
			}
		}

		public static void Register(string name, Action build) { s_scenes[name] = build; }

		public static void print(string line)
		{
			log.Add(line);
			output(line);
		}

		/// <summary>Back to a fresh engine: no objects, clock at 0, default screen, no input.</summary>
		public static void Reset()
		{
			clearScene();
			log.Clear();
			scene = s_pendingLoad = null;
			Time.time = Time.deltaTime = 0;
			s_clock = 0;
			Time.timeScale = 1;
			Time.frameCount = 0;
			Screen.width = 480;
			Screen.height = 320;
			Input.acceleration = Input.mousePosition = Vector3.zero;
			Application.internetReachability = NetworkReachability.NotReachable;
		}

		static void clearScene()
		{
			foreach (GameObject go in GameObject.s_all.ToArray()) if (go) go.destroyNow();
			s_destroys.Clear();
			s_invokes.Clear();
			s_routines.Clear();
			s_input.Clear();
			Input.touches = new Touch[0];
			Physics.clear();
		}

		/// <summary>Leaves the current scene and builds the named one, as Application.LoadLevel does.</summary>
		public static void Load(string name)
		{
			Action build;
			if (!s_scenes.TryGetValue(name, out build))
			{
				print("No scene named " + name);
				return;
			}
			clearScene();
			scene = name;
			print("Loaded scene " + name);
			s_building = true;
			try
			{
				build();
			}
			finally
			{
				s_building = false;
			}
			awakeAll();
		}

		/// <summary>Takes an object out of the scene, as a prefab asset that only Instantiate copies.</summary>
		public static void MakePrefab(GameObject go)
		{
			GameObject.s_all.Remove(go);
			foreach (Transform child in go.transform.m_children) MakePrefab(child.gameObject);
		}

		public static IEnumerable<GameObject> objects { get { return GameObject.s_all.Where(go => go.active); } }

		/// <summary>Queues the touches of one coming frame; each call is one frame.</summary>
		public static void Touch(params Touch[] touches) { s_input.Enqueue(touches); }

		public static void Tap(Vector2 position)
		{
			Touch(new Touch { position = position, phase = TouchPhase.Began, tapCount = 1 });
			Touch(new Touch { position = position, phase = TouchPhase.Ended, tapCount = 1 });
			Frame();
			Frame();
		}

		public static void Run(float seconds)
		{
			for (int n = Math.Max(1, (int)Math.Round(seconds / frameTime)); n > 0; n--) Frame();
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.deltaTime = frameTime * Time.timeScale;
			s_clock += 0.02 * Time.timeScale;
			Time.time = (float)s_clock;
			Input.touches = s_input.Count > 0 ? s_input.Dequeue() : new Touch[0];
			awakeAll();
			foreach (MonoBehaviour b in behaviours())
			{
				if (b.m_started || !b.live) continue;
				b.m_started = true;
				call(b, "Start", null);
			}
			if (Time.timeScale > 0)
			{
				// FixedUpdate and one physics step run exactly once per frame whenever timeScale
				// is above zero, and each step advances a full unscaled frameTime. Unity instead
				// runs as many fixed steps as scaled time calls for, so at a timeScale of 0.5 it
				// runs about one every other frame.
				each("FixedUpdate");
				Physics.step(frameTime);
			}
			each("Update");
			foreach (Invocation i in s_invokes.ToArray())
			{
				if (!s_invokes.Contains(i) || i.due > s_clock + 1e-6 || !i.target.live) continue;
				if (i.repeat > 0) i.due += i.repeat;
				else s_invokes.Remove(i);
				call(i.target, i.method, null);
			}
			foreach (Routine r in s_routines.ToArray())
			{
				if (r.target.m_destroyed) s_routines.Remove(r);
				else if (r.target.live && r.ready && !r.step()) s_routines.Remove(r);
			}
			each("LateUpdate");
			GUI.s_items.Clear();
			each("OnGUI");
			foreach (Object o in s_destroys.ToArray()) if (o) o.destroyNow();
			s_destroys.Clear();
			s_invokes.RemoveAll(i => i.target.m_destroyed);
			if (s_pendingLoad != null)
			{
				string name = s_pendingLoad;
				s_pendingLoad = null;
				Load(name);
			}
		}

		static List<MonoBehaviour> behaviours()
		{
			return GameObject.s_all.ToArray().SelectMany(go => go.m_components.OfType<MonoBehaviour>()).ToList();
		}

		static void each(string method)
		{
			foreach (MonoBehaviour b in behaviours()) if (b.live && b.enabled && b.m_started) call(b, method, null);
		}

		internal static void awakeAll()
		{
			foreach (MonoBehaviour b in behaviours())
			{
				if (b.m_awoken || !b.live) continue;
				b.m_awoken = true;
				call(b, "Awake", null);
			}
		}

		/// <summary>Calls a script's method by name, with the value when it takes one; false if it has none.</summary>
		internal static bool call(Component target, string name, object value)
		{
			MethodInfo method;
			Type type = target.GetType();
			if (!s_methods.TryGetValue((type, name), out method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				s_methods[(type, name)] = method;
			}
			if (method == null) return false;
			try
			{
				method.Invoke(target, method.GetParameters().Length == 1 ? new[] { value } : null);
			}
			catch (TargetInvocationException e)
			{
				print("Exception in " + type.Name + "." + name + ": " + e.InnerException);
			}
			return true;
		}

		internal static Type type(string name)
		{
			Type found;
			if (!s_types.TryGetValue(name, out found))
			{
				found = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
					.First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
				s_types[name] = found;
			}
			return found;
		}
	}
}
