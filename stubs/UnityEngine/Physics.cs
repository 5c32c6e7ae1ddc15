// Stand-in for the Unity engine (not Unity's code): colliders, rigidbodies and the physics queries
// that the game makes. Nothing is simulated: bodies keep the velocity that forces give them, and
// contacts come from the host (EngineHost.Touch and Part).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force,
		Acceleration,
		Impulse,
		VelocityChange,
	}

	public class PhysicMaterial : Object
	{
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial material;

		/// <summary>The world box that raycasts and overlaps test; a unit box by default.</summary>
		public virtual Bounds bounds
		{
			get { return Box(Vector3.zero, Vector3.one); }
		}

		protected Bounds Box(Vector3 center, Vector3 size)
		{
			Vector3 e = size * 0.5f;
			Vector3 first = transform.TransformPoint(center - e);
			Bounds b = new Bounds(first, Vector3.zero);
			for (int i = 1; i < 8; i++)
				b.Encapsulate(transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
			return b;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get { return Box(center, size); }
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
				return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f);
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity = Vector3.zero;
		public Vector3 angularVelocity = Vector3.zero;
		public float mass = 1f;
		public bool isKinematic;

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public void AddForce(Vector3 force)
		{
			AddForce(force, ForceMode.Force);
		}

		public void AddForce(Vector3 force, ForceMode mode)
		{
			// isKinematic is not checked, so forces still change a kinematic body's velocity here,
			// unlike Unity, where they have no effect. The change is also made at once, not at the
			// next physics step.
			switch (mode)
			{
				case ForceMode.Force:
					velocity += force / mass * Time.fixedDeltaTime;
					break;
				case ForceMode.Acceleration:
					velocity += force * Time.fixedDeltaTime;
					break;
				case ForceMode.Impulse:
					velocity += force / mass;
					break;
				case ForceMode.VelocityChange:
					velocity += force;
					break;
			}
		}

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
			Vector3 offset = position - from;
			float distance = offset.magnitude;
			if (distance > explosionRadius)
				return;
			float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
			AddForce(offset.normalized * explosionForce * falloff, mode);
		}
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
	}

	public class FixedJoint : Joint
	{
	}

	public class SpringJoint : Joint
	{
		public Vector3 anchor;
		public float spring;
		public float damper;
		public float minDistance;
		public float maxDistance;
	}

	public class HingeJoint : Joint
	{
	}

	public class Collision
	{
		readonly GameObject other;

		public Collision(GameObject other)
		{
			this.other = other;
		}

		public GameObject gameObject { get { return other; } }
		public Transform transform { get { return other.transform; } }
		public Collider collider { get { return other.collider; } }
		public Rigidbody rigidbody { get { return other.rigidbody; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;

		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.rigidbody; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		static readonly HashSet<int> ignoredLayers = new HashSet<int>();
		static readonly HashSet<KeyValuePair<Collider, Collider>> ignoredPairs = new HashSet<KeyValuePair<Collider, Collider>>();

		internal static void Clear()
		{
			gravity = new Vector3(0f, -9.81f, 0f);
			ignoredLayers.Clear();
			ignoredPairs.Clear();
		}

		static int LayerKey(int a, int b)
		{
			return Math.Min(a, b) * 32 + Math.Max(a, b);
		}

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			if (ignore)
				ignoredLayers.Add(LayerKey(layer1, layer2));
			else
				ignoredLayers.Remove(LayerKey(layer1, layer2));
		}

		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
			IgnoreLayerCollision(layer1, layer2, true);
		}

		public static bool GetIgnoreLayerCollision(int layer1, int layer2)
		{
			return ignoredLayers.Contains(LayerKey(layer1, layer2));
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
		{
			ignoredPairs.Remove(new KeyValuePair<Collider, Collider>(collider2, collider1));
			if (ignore)
				ignoredPairs.Add(new KeyValuePair<Collider, Collider>(collider1, collider2));
			else
				ignoredPairs.Remove(new KeyValuePair<Collider, Collider>(collider1, collider2));
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
			IgnoreCollision(collider1, collider2, true);
		}

		internal static bool IsIgnored(Collider a, Collider b)
		{
			return ignoredPairs.Contains(new KeyValuePair<Collider, Collider>(a, b)) || ignoredPairs.Contains(new KeyValuePair<Collider, Collider>(b, a));
		}

		static IEnumerable<Collider> Colliders()
		{
			foreach (GameObject g in EngineHost.AllSceneObjects())
			{
				if (!g.activeInHierarchy)
					continue;
				foreach (Component c in g.components)
				{
					Collider col = c as Collider;
					if (col != null && col.enabled && !col.destroyed)
						yield return col;
				}
			}
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider col in Colliders())
			{
				float d;
				// Each collider is tested as its world axis-aligned box, so a sphere or a rotated
				// box can be hit here where Unity, which tests the real shape, misses. No layer is
				// left out, while Unity's default mask skips the Ignore Raycast layer.
				if (col.bounds.IntersectRay(ray, out d) && d <= distance && d < best)
				{
					best = d;
					hitInfo.collider = col;
					hitInfo.distance = d;
					hitInfo.point = ray.GetPoint(d);
				}
			}
			return hitInfo.collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider col in Colliders())
			{
				Bounds b = col.bounds;
				Vector3 nearest = Vector3.Max(b.min, Vector3.Min(b.max, position));
				if ((nearest - position).sqrMagnitude <= radius * radius)
					found.Add(col);
			}
			return found.ToArray();
		}
	}
}
