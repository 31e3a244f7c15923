// Replacement for the third-party GUI quad plug-in (GUIQuadObj, Ani): a screen quad placed by its
// transform's x, y in a screen-centred space 320 units high, hit by touches that begin inside it,
// and tweened by AnimateTo / StartAnimation. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Ani
{
	public enum AnimationEasingType { CubicEasing }
	public enum Animate { Loop }
}

public class GUIQuadObj : MonoBehaviour
{
	public static List<GUIQuadObj> quads = new List<GUIQuadObj>();
	private static Touch[] s_touches;

	public bool Visible = true;
	public bool Enabled = true;
	public Color Tint = Color.white;
	public float width = 64;
	public float height = 64;

	private float m_duration;
	private Vector2 m_from, m_to;
	private float m_fromRotation, m_toRotation;
	private float m_start = -1;

	void Awake()
	{
		quads.RemoveAll(q => q == null);
		quads.Add(this);
	}

	/// <summary>Screen pixels (origin bottom-left) to the quads' space.</summary>
	public static Vector2 ScreenToGUI(Vector2 p)
	{
		float unit = 320f / Screen.height;
		return new Vector2((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit);
	}

	public bool Contains(Vector2 screenPoint)
	{
		Vector2 p = ScreenToGUI(screenPoint);
		Vector3 c = transform.position, s = transform.localScale;
		return Math.Abs(p.x - c.x) <= width * s.x / 2 && Math.Abs(p.y - c.y) <= height * s.y / 2;
	}

	/// <summary>duration, three unused arguments, then "key", value pairs; an easing may stand without its key.</summary>
	public void AnimateTo(float duration, object a, object b, object c, params object[] args)
	{
		m_duration = duration;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] as string == "Location") m_to = (Vector2)args[++i];
			else if (args[i] as string == "Rotation") m_toRotation = Convert.ToSingle(args[++i]);
			else if (args[i] as string == "easing") i++;
		}
	}

	public void StartAnimation(Ani.Animate mode)
	{
		m_from = transform.position;
		m_fromRotation = transform.eulerAngles.z;
		m_start = Time.time;
	}

	void Update()
	{
		if (m_start >= 0 && m_duration > 0)
		{
			float t = (Time.time - m_start) / m_duration % 1f;
			t = t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(2 - 2 * t, 3) / 2;
			transform.position = new Vector3(m_from.x + (m_to.x - m_from.x) * t, m_from.y + (m_to.y - m_from.y) * t, transform.position.z);
			transform.eulerAngles = new Vector3(0, 0, m_fromRotation + (m_toRotation - m_fromRotation) * t);
		}
		if (s_touches == Input.touches) return;
		s_touches = Input.touches;
		// Every quad is tested before any hears of it, so a quad shown by a tap is not hit by that tap.
		List<KeyValuePair<GUIQuadObj, iPhoneTouch>> hits = new List<KeyValuePair<GUIQuadObj, iPhoneTouch>>();
		for (int i = 0; i < iPhoneInput.touchCount; i++)
		{
			iPhoneTouch touch = iPhoneInput.GetTouch(i);
			if (touch.phase != iPhoneTouchPhase.Began) continue;
			foreach (GUIQuadObj quad in quads)
			{
				if (quad && quad.gameObject.active && quad.Visible && quad.Enabled && quad.Contains(touch.position))
					hits.Add(new KeyValuePair<GUIQuadObj, iPhoneTouch>(quad, touch));
			}
		}
		foreach (KeyValuePair<GUIQuadObj, iPhoneTouch> hit in hits)
			hit.Key.gameObject.SendMessage("onGUIDown", hit.Value, SendMessageOptions.DontRequireReceiver);
	}
}
