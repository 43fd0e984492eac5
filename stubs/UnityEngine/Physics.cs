// Stand-in for Unity's physics and camera: colliders are boxes that rays are tested against; no
// simulation runs (contacts are delivered by the program that hosts the game). A camera projects
// orthographically along its own forward axis (local z), with its local x and y on the screen.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public PhysicMaterial material;
	}

	public class BoxCollider : Collider { }

	public class PhysicMaterial : Object { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collision
	{
		public Collision(Collider collider) { this.collider = collider; }
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

		/// <summary>The nearest enabled collider of an active object whose box the ray meets.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (GameObject go in Engine.Objects)
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.components)
				{
					if (!(c is Collider col) || !col.enabled)
						continue;
					Vector3 mid = go.transform.position + col.center;
					float t = Hit(ray, mid - col.size * 0.5f, mid + col.size * 0.5f);
					if (t >= 0 && t < best)
					{
						best = t;
						hit.collider = col;
						hit.point = ray.origin + ray.direction * t;
					}
				}
			}
			return hit.collider != null;
		}

		static float Hit(Ray ray, Vector3 min, Vector3 max)
		{
			float near = 0, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-6f)
				{
					if (o[i] < lo[i] || o[i] > hi[i])
						return -1;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect = 16f / 9f;
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled)
						return cam;
				}
				return null;
			}
		}

		float Scale { get { return orthographicSize / (Screen.height / 2f); } }

		/// <summary>A ray along the camera's forward axis from the point of its plane under the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			Quaternion r = transform.rotation;
			Vector3 offset = new Vector3((p.x - Screen.width / 2f) * Scale, (p.y - Screen.height / 2f) * Scale, 0);
			return new Ray(transform.position + r * offset, r * new Vector3(0, 0, 1));
		}

		/// <summary>The screen point of p, and its depth in front of the camera as z.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(Screen.width / 2f + local.x / Scale, Screen.height / 2f + local.y / Scale, local.z);
		}
	}
}
