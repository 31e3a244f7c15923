// Stand-in for the Unity engine: objects, components, the hierarchy and messages, as far as the game
// calls them. Destroy waits for the end of the frame; a destroyed object then equals null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	public class Object
	{
		internal bool m_destroyed;
		string m_name;
		public virtual string name { get { return m_name; } set { m_name = value; } }

		static bool dead(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
		public static implicit operator bool(Object o) { return !dead(o); }
		public static bool operator ==(Object a, Object b) { return dead(a) || dead(b) ? dead(a) && dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj)
		{
			if (obj) Host.s_destroys.Add(obj);
		}

		internal virtual void destroyNow()
		{
			m_destroyed = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Component component = original as Component;
			GameObject source = component ? component.gameObject : (GameObject)original;
			GameObject clone = source.clone(null);
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			// This wakes every behaviour in the scene that has not yet woken, not only the
			// clone's. While a scene builder runs, the clone's Awake waits until the builder
			// finishes, whereas Unity calls the new object's Awake inside Instantiate.
			if (!Host.s_building) Host.awakeAll();
			return component ? clone.m_components[source.m_components.IndexOf(component)] : clone;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in GameObject.s_all.ToArray())
			{
				if (!go.active) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				found.AddRange(go.m_components.Where(c => type.IsInstanceOfType(c)));
			}
			Array array = Array.CreateInstance(type, found.Count);
			Array.Copy(found.ToArray(), array, found.Count);
			return (Object[])array;
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> s_all = new List<GameObject>();
		internal List<Component> m_components = new List<Component>();
		bool m_active = true;

		public GameObject(string name)
		{
			this.name = name;
			s_all.Add(this);
			attach(new Transform());
		}

		public Transform transform { get { return (Transform)m_components[0]; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		/// <summary>Set: the object's own flag. Get: whether it and all its parents are active.</summary>
		public bool active
		{
			get { return m_active && !m_destroyed && (transform.parent == null || transform.parent.gameObject.active); }
			set { m_active = value; }
		}

		Component attach(Component component)
		{
			component.m_gameObject = this;
			m_components.Add(component);
			return component;
		}

		public Component AddComponent(Type type)
		{
			Component component = attach((Component)Activator.CreateInstance(type));
			if (!Host.s_building) Host.awakeAll();
			return component;
		}

		public Component AddComponent(string typeName) { return AddComponent(Host.type(typeName)); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return m_components.FirstOrDefault(c => !c.m_destroyed && type.IsInstanceOfType(c)); }
		public Component GetComponent(string typeName) { return m_components.FirstOrDefault(c => !c.m_destroyed && c.GetType().Name == typeName); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public static GameObject Find(string name)
		{
			// This matches the whole name only, whereas Unity's Find also accepts a path such as
			// parent/child.
			return s_all.FirstOrDefault(go => go.active && go.name == name);
		}

		internal GameObject clone(Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.m_active = m_active;
			copy.transform.parent = parent;
			foreach (Component c in m_components.Skip(1)) copy.attach(c.copy());
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			copy.transform.localScale = transform.localScale;
			foreach (Transform child in transform.m_children.ToArray()) child.gameObject.clone(copy.transform);
			return copy;
		}

		internal override void destroyNow()
		{
			foreach (Transform child in transform.m_children.ToArray()) child.gameObject.destroyNow();
			transform.parent = null;
			foreach (Component c in m_components) c.m_destroyed = true;
			s_all.Remove(this);
			base.destroyNow();
		}

		/// <summary>Calls every method of that name on the object's scripts; false if none has it.</summary>
		bool call(string method, object value)
		{
			bool found = false;
			foreach (Component c in m_components.ToArray())
			{
				if (c.m_destroyed || !(c is MonoBehaviour)) continue;
				found |= Host.call(c, method, value);
			}
			return found;
		}

		IEnumerable<GameObject> family(bool down)
		{
			yield return this;
			if (!down)
			{
				for (Transform p = transform.parent; p != null; p = p.parent) yield return p.gameObject;
				yield break;
			}
			foreach (Transform child in transform.m_children.ToArray())
				foreach (GameObject go in child.gameObject.family(true)) yield return go;
		}

		void send(IEnumerable<GameObject> targets, string method, object value, SendMessageOptions options)
		{
			bool found = false;
			foreach (GameObject go in targets.ToArray()) if (go.active) found |= go.call(method, value);
			if (!found && options == SendMessageOptions.RequireReceiver) Host.print("SendMessage " + method + " has no receiver!");
		}

		public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			send(new[] { this }, method, value, options);
		}

		public void SendMessageUpwards(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			send(family(false), method, value, options);
		}

		public void BroadcastMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			send(family(true), method, value, options);
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;
		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public Rigidbody rigidbody { get { return m_gameObject.rigidbody; } }
		public Collider collider { get { return m_gameObject.collider; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
		public Component GetComponent(string typeName) { return m_gameObject.GetComponent(typeName); }

		internal bool live { get { return !m_destroyed && m_gameObject.active; } }

		internal virtual Component copy()
		{
			// MemberwiseClone is shallow, so the copy's reference fields still point where the
			// original's did, even at objects inside the copied hierarchy. Unity's Instantiate
			// points such references at their counterparts in the clone.
			Component c = (Component)MemberwiseClone();
			c.m_awoken = c.m_started = false;
			return c;
		}

		internal override void destroyNow()
		{
			m_gameObject.m_components.Remove(this);
			base.destroyNow();
		}

		internal bool m_awoken, m_started;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string method, float time) { InvokeRepeating(method, time, 0); }

		public void InvokeRepeating(string method, float time, float repeatRate)
		{
			Host.s_invokes.Add(new Host.Invocation { target = this, method = method, due = Host.s_clock + time, repeat = repeatRate });
		}

		public void CancelInvoke() { Host.s_invokes.RemoveAll(i => i.target == this); }
		public void CancelInvoke(string method) { Host.s_invokes.RemoveAll(i => i.target == this && i.method == method); }

		/// <summary>
		/// This returns nothing, whereas Unity returns a Coroutine that can be yielded on or
		/// stopped.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Host.Routine r = new Host.Routine { target = this, routine = routine };
			if (r.step()) Host.s_routines.Add(r);
		}
	}

	public class Transform : Component
	{
		internal List<Transform> m_children = new List<Transform>();
		Transform m_parent;
		/// <summary>
		/// Position and rotation are stored as world values with no link to the parent, so moving
		/// or turning a parent leaves its children in place, unlike Unity.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if (m_parent != null) m_parent.m_children.Remove(this);
				m_parent = value;
				if (value != null) value.m_children.Add(this);
			}
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			Quaternion turn = Quaternion.Euler(eulers);
			rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
		}

		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up); }
		public void LookAt(Transform target) { LookAt(target.position); }
	}
}
