// Stand-in for the engine's physics, plainly: colliders are spheres, the ground is the plane y = 0,
// triggers report Enter/Stay/Exit once per physics step, rays test the spheres.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		internal virtual float extent { get { return 0.5f; } }
		internal Vector3 worldCenter { get { return transform.TransformPoint(center); } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override float extent { get { return radius; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override float extent { get { return Math.Max(size.x, Math.Max(size.y, size.z)) / 2; } }
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public bool detectCollisions = true;
		public Vector3 velocity { get; private set; }
		public bool isGrounded { get; private set; }
		internal override float extent { get { return radius; } }

		// Moves by motion and stands the object on the ground plane when it would go below it.
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 from = transform.position, to = from + motion;
			isGrounded = to.y <= 0;
			if (isGrounded) to.y = 0;
			transform.position = to;
			velocity = Time.deltaTime > 0 ? (to - from) / Time.deltaTime : Vector3.zero;
			return isGrounded ? CollisionFlags.CollidedBelow : CollisionFlags.None;
		}
	}

	public class Rigidbody : Component
	{
		public bool freezeRotation;
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		/// <summary>
		/// The rotation is set at once here, whereas Unity's Rigidbody.MoveRotation applies it
		/// during the next physics step.
		/// </summary>
		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
	}

	public class ControllerColliderHit
	{
		public Vector3 moveDirection;
	}

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

	public static class Physics
	{
		static readonly HashSet<Tuple<Collider, Collider>> ignored = new HashSet<Tuple<Collider, Collider>>();
		static readonly HashSet<Tuple<int, int>> ignoredLayers = new HashSet<Tuple<int, int>>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		internal static void Clear() { ignored.Clear(); ignoredLayers.Clear(); touching.Clear(); }

		public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore)
		{
			foreach (var p in new[] { Tuple.Create(a, b), Tuple.Create(b, a) })
				if (ignore) ignored.Add(p); else ignored.Remove(p);
		}
		public static void IgnoreLayerCollision(int a, int b) { IgnoreLayerCollision(a, b, true); }
		public static void IgnoreLayerCollision(int a, int b, bool ignore)
		{
			foreach (var p in new[] { Tuple.Create(a, b), Tuple.Create(b, a) })
				if (ignore) ignoredLayers.Add(p); else ignoredLayers.Remove(p);
		}
		public static bool GetIgnoreLayerCollision(int a, int b) { return ignoredLayers.Contains(Tuple.Create(a, b)); }

		static List<Collider> Colliders()
		{
			return Engine.Active().SelectMany(g => g.GetComponents(typeof(Collider))).Cast<Collider>().Where(c => c.enabled).ToList();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			Vector3 d = direction.normalized;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 to = c.worldCenter - origin;
				float along = Vector3.Dot(to, d), r = c.extent;
				float miss = to.sqrMagnitude - along * along;
				// A ray that starts inside a collider does not see it.
				if (miss > r * r || to.sqrMagnitude < r * r) continue;
				float enter = along - (float)Math.Sqrt(r * r - miss);
				if (enter <= distance && along + r >= 0) return true;
			}
			return false;
		}

		// Sends OnTriggerEnter, OnTriggerStay and OnTriggerExit to both objects of each pair of
		// overlapping colliders of which one is a trigger.
		internal static void Step()
		{
			List<Collider> all = Colliders();
			var now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!a.isTrigger && !b.isTrigger || a.transform.root == b.transform.root) continue;
					if (ignored.Contains(Tuple.Create(a, b)) || GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
					float r = a.extent + b.extent;
					if ((a.worldCenter - b.worldCenter).sqrMagnitude <= r * r) now.Add(Tuple.Create(a, b));
				}
			foreach (var p in now) Report(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var p in touching) if (!now.Contains(p)) Report(p, "OnTriggerExit");
			touching = now;
		}

		static void Report(Tuple<Collider, Collider> pair, string message)
		{
			if (pair.Item1 && pair.Item2) pair.Item1.gameObject.SendMessage(message, pair.Item2, SendMessageOptions.DontRequireReceiver);
			if (pair.Item1 && pair.Item2) pair.Item2.gameObject.SendMessage(message, pair.Item1, SendMessageOptions.DontRequireReceiver);
		}
	}
}
