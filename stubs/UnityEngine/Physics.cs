// Stand-in for the Unity engine's physics, cameras and lines (the engine is not rebuilt), with only the
// members that the game's scripts call. Nothing is simulated: example/ reports the contacts and pots.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyConstraints constraints;

		// One 0.02 s physics step of the force, on a mass of 1.
		public void AddForce(float x, float y, float z)
		{
			if (constraints != RigidbodyConstraints.FreezeAll) velocity += new Vector3(x, y, z) * 0.02f;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Collision
	{
		public GameObject gameObject;

		public Collision(GameObject other) { gameObject = other; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public class PhysicMaterial : Object
	{
		public float bounciness;
	}

	public static class Physics
	{
		// The nearest active sphere that the ray enters; one that holds the origin is not entered.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float nearest = float.MaxValue;
			foreach (GameObject o in Engine.scene)
			{
				SphereCollider c = o.GetComponent<SphereCollider>();
				if (c == null || c.isTrigger || !o.activeInHierarchy) continue;
				Vector3 to = o.transform.position - origin;
				float along = Vector3.Dot(to, d);
				float off = Vector3.Dot(to, to) - along * along;
				float r = c.radius * c.radius;
				if (Vector3.Dot(to, to) <= r || off > r) continue;
				float t = along - Mathf.Sqrt(r - off);
				if (t <= 0 || t >= nearest) continue;
				nearest = t;
				hitInfo.point = origin + d * t;
			}
			return nearest < float.MaxValue;
		}
	}

	public class Camera : Component
	{
		// The active camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject o in Engine.scene)
					if (o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() != null) return o.GetComponent<Camera>();
				return null;
			}
		}
	}

	public class LineRenderer : Component
	{
		List<Vector3> points = new List<Vector3> { Vector3.zero, Vector3.zero };

		public void SetVertexCount(int count)
		{
			while (points.Count < count) points.Add(Vector3.zero);
			points.RemoveRange(count, points.Count - count);
		}

		public void SetPosition(int index, Vector3 position) { points[index] = position; }

		public int positionCount { get { return points.Count; } }

		public Vector3 GetPosition(int index) { return points[index]; }
	}
}
