// Stand-in for the Unity engine, which is not rebuilt: the objects of a scene, their scripts and the
// frame loop, with only the members that the game's scripts call. Engine is the stand-in's own and
// no Unity class: example/ registers the levels with it, moves the finger and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static List<GameObject> scene = new List<GameObject>();
		// What the last frame drew, in order.
		public static List<string> drawn = new List<string>();
		public static bool quit;

		internal static string level_to_load;
		internal static List<Object> to_destroy = new List<Object>();
		internal static List<Routine> routines = new List<Routine>();
		internal static Touch[] touches = new Touch[0];
		internal static Vector2? tap;
		internal static string typed;

		// The one finger, in screen pixels with y up. It stays where it is until moved or lifted.
		public static void Finger(TouchPhase phase, Vector2 position, Vector2 delta)
		{
			Touch touch = new Touch();
			touch.phase = phase;
			touch.position = position;
			touch.deltaPosition = delta;
			touches = new Touch[] { touch };
		}

		public static void Tap(Vector2 position) { tap = position; }

		public static void Type(string text) { typed = text; }

		// Takes an object out of the scene, to be copied in by Instantiate.
		public static void Prefab(GameObject o) { scene.Remove(o); }

		public static void Frame()
		{
			Time.deltaTime = 0.02f * Time.timeScale;
			foreach (MonoBehaviour s in scripts())
			{
				if (!s.started && live(s))
				{
					s.started = true;
					call(s, "Start");
				}
			}
			if (Time.timeScale > 0) foreach (MonoBehaviour s in scripts()) call(s, "FixedUpdate");
			foreach (MonoBehaviour s in scripts()) call(s, "Update");
			foreach (Routine r in routines.ToArray()) r.step();
			drawn.Clear();
			Event.current.type = EventType.Repaint;
			foreach (MonoBehaviour s in scripts()) call(s, "OnGUI");

			tap = null;
			typed = null;
			if (touches.Length > 0)
			{
				if (touches[0].phase == TouchPhase.Ended) touches = new Touch[0];
				else Finger(TouchPhase.Stationary, touches[0].position, new Vector2(0, 0));
			}
			foreach (Object o in to_destroy) o.remove();
			to_destroy.Clear();
			if (level_to_load != null)
			{
				Application.loadedLevelName = level_to_load;
				level_to_load = null;
				scene.Clear();
				routines.Clear();
				levels[Application.loadedLevelName]();
			}
		}

		static List<MonoBehaviour> scripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject o in scene.ToArray())
				foreach (Component c in o.components)
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static bool live(MonoBehaviour s)
		{
			return s.enabled && s.gameObject.activeInHierarchy && scene.Contains(s.gameObject) && s.gameObject.components.Contains(s);
		}

		// Calls a script's method by name, as Unity does; what it throws is printed and play goes on.
		internal static void call(MonoBehaviour s, string name, params object[] args)
		{
			if (!live(s)) return;
			MethodInfo m = s.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m == null || m.GetParameters().Length != args.Length) return;
			try
			{
				m.Invoke(s, args);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("exception in " + s.GetType().Name + "." + name + ": " + e.InnerException);
			}
		}

		internal class Routine
		{
			internal MonoBehaviour owner;
			IEnumerator body;
			float wait;

			internal Routine(MonoBehaviour owner, IEnumerator body)
			{
				this.owner = owner;
				this.body = body;
			}

			internal void step()
			{
				if (!live(owner)) return;
				wait -= Time.deltaTime;
				if (wait <= 0.0001f) next();
			}

			internal void next()
			{
				if (!body.MoveNext())
				{
					routines.Remove(this);
					return;
				}
				WaitForSeconds w = body.Current as WaitForSeconds;
				wait = w != null ? w.seconds : 0;
			}
		}
	}

	public class Object
	{
		public string name;

		public static Object Instantiate(Object original) { return original.clone(); }

		// At the end of the frame.
		public static void Destroy(Object obj) { Engine.to_destroy.Add(obj); }

		internal virtual Object clone() { return (Object)MemberwiseClone(); }

		internal virtual void remove() { }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		bool self_active = true;

		// A new object stands in the scene, as in Unity.
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public Transform transform { get; private set; }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		// Unity 4's own flag of the object, parents aside.
		public bool active { get { return self_active; } }

		public bool activeInHierarchy
		{
			get { return self_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) { self_active = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) Engine.call((MonoBehaviour)c, methodName, value == null ? new object[0] : new object[] { value });
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject o in Engine.scene)
				if (o.name == name && o.activeInHierarchy) return o;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject o in Engine.scene)
				if (o.tag == tag && o.activeInHierarchy) return o;
			return null;
		}

		internal override Object clone()
		{
			GameObject copy = new GameObject(name + "(Clone)");
			copy.tag = tag;
			copy.self_active = self_active;
			copy.transform.position = transform.position;
			copy.transform.eulerAngles = transform.eulerAngles;
			foreach (Component c in components)
				if (!(c is Transform)) copy.components.Add(c.copy_to(copy));
			return copy;
		}

		internal override void remove()
		{
			Engine.scene.Remove(this);
			transform.parent = null;
			Engine.routines.RemoveAll(r => r.owner.gameObject == this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }

		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		internal Component copy_to(GameObject o)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = o;
			if (c is MonoBehaviour) ((MonoBehaviour)c).started = false;
			return c;
		}

		internal override void remove()
		{
			gameObject.components.Remove(this);
			Engine.routines.RemoveAll(r => r.owner == this);
		}
	}

	public class MonoBehaviour : Component
	{
		public bool enabled = true;
		internal bool started;

		// Runs the routine at once up to its first yield, then on from frame to frame.
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Routine r = new Engine.Routine(this, routine);
			Engine.routines.Add(r);
			r.next();
		}

		// Calls the method by name after the time given, as a routine.
		public void Invoke(string methodName, float time) { StartCoroutine(invoke(methodName, time)); }

		IEnumerator invoke(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Engine.call(this, methodName);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		public Vector3 position;
		Vector3 euler;
		Transform parent_transform;
		List<Transform> children = new List<Transform>();

		// Kept in 0..360.
		public Vector3 eulerAngles
		{
			get { return euler; }
			set { euler = new Vector3(wrap(value.x), wrap(value.y), wrap(value.z)); }
		}

		public Transform parent
		{
			get { return parent_transform; }
			set
			{
				if (parent_transform != null) parent_transform.children.Remove(this);
				parent_transform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }

		public Vector3 forward { get { return TransformDirection(Vector3.forward); } }

		// Turns d as the object is turned: roll about z, then pitch about x, then yaw about y.
		public Vector3 TransformDirection(Vector3 d)
		{
			float rx = euler.x * Mathf.Deg2Rad, ry = euler.y * Mathf.Deg2Rad, rz = euler.z * Mathf.Deg2Rad;
			float x = d.x * Mathf.Cos(rz) - d.y * Mathf.Sin(rz);
			float y = d.x * Mathf.Sin(rz) + d.y * Mathf.Cos(rz);
			float z = y * Mathf.Sin(rx) + d.z * Mathf.Cos(rx);
			y = y * Mathf.Cos(rx) - d.z * Mathf.Sin(rx);
			return new Vector3(x * Mathf.Cos(ry) + z * Mathf.Sin(ry), y, z * Mathf.Cos(ry) - x * Mathf.Sin(ry));
		}

		// Round the world's up axis, the only one that the game turns round: a positive angle turns
		// clockwise seen from above, and the yaw grows by the angle.
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Vector3 o = position - point;
			float a = angle * Mathf.Deg2Rad;
			position = point + new Vector3(o.x * Mathf.Cos(a) + o.z * Mathf.Sin(a), o.y, o.z * Mathf.Cos(a) - o.x * Mathf.Sin(a));
			eulerAngles = new Vector3(euler.x, euler.y + angle, euler.z);
		}

		static float wrap(float a)
		{
			a %= 360;
			return a < 0 ? a + 360 : a;
		}
	}
}
