// Stand-in for the Unity engine: box physics without rotation, rays, the CharacterController and triggers.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// An axis-aligned box centred on its transform's position, of the size of its localScale.
	public class Collider : Component
	{
		public bool isTrigger;

		internal virtual Vector3 size { get { return transform.localScale; } }

		internal Vector3 min { get { return transform.position - Abs(size) * 0.5f; } }
		internal Vector3 max { get { return transform.position + Abs(size) * 0.5f; } }

		static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }

		// Whether the boxes overlap, across x and z and, unless told otherwise, in height.
		internal bool Overlaps(Collider other, bool inHeight = true)
		{
			Vector3 a0 = min, a1 = max, b0 = other.min, b1 = other.max;
			return a0.x < b1.x && b0.x < a1.x && a0.z < b1.z && b0.z < a1.z && (!inHeight || a0.y < b1.y && b0.y < a1.y);
		}
	}

	// A box of localScale.x by 2 x localScale.y by localScale.z around its position.
	public class CharacterController : Collider
	{
		// How far below a top the bottom may already be and still land on it.
		const float skin = 0.05f;

		public bool isGrounded { get; private set; }

		internal override Vector3 size { get { return new Vector3(transform.localScale.x, 2 * transform.localScale.y, transform.localScale.z); } }

		// Sideways moves are not blocked; a move down stops on the top of the highest solid box below, and only a move down grounds it.
		public void Move(Vector3 motion)
		{
			float half = Mathf.Abs(size.y) * 0.5f;
			float bottomBefore = transform.position.y - half;
			transform.position = transform.position + motion;
			isGrounded = false;
			if (motion.y >= 0) return;
			float bottom = transform.position.y - half;
			float landOn = float.MinValue;
			foreach (Collider c in Physics.Live()) {
				if (c.isTrigger || c.transform.IsInside(transform) || Physics.Ignored(gameObject.layer, c.gameObject.layer)) continue;
				float top = c.max.y;
				if (top > bottomBefore + skin || top < bottom || top <= landOn) continue;
				if (Overlaps(c, false)) landOn = top;
			}
			if (landOn == float.MinValue) return;
			transform.position = new Vector3(transform.position.x, landOn + half, transform.position.z);
			isGrounded = true;
		}
	}

	public class Rigidbody : Component
	{
		// The sum of the forces it has been given.
		public Vector3 force;

		public void AddForceAtPosition(Vector3 force, Vector3 position) { this.force = this.force + force; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;

		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		static HashSet<int> ignored = new HashSet<int>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
			ignored.Add(layer1 * 32 + layer2);
			ignored.Add(layer2 * 32 + layer1);
		}

		internal static bool Ignored(int layer1, int layer2) { return ignored.Contains(layer1 * 32 + layer2); }

		internal static Collider[] Live()
		{
			return Object.all.OfType<Collider>().Where(c => c.gameObject.activeInHierarchy).ToArray();
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance)
		{
			return RaycastAll(origin, direction, distance, ~0);
		}

		// Every collider whose box the ray enters within distance, nearest first; a box holding the origin is not hit.
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			float length = direction.magnitude;
			if (length == 0) return hits.ToArray();
			Vector3 d = direction / length;
			foreach (Collider c in Live()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float enter = float.MinValue, exit = float.MaxValue;
				Vector3 min = c.min, max = c.max;
				if (!Slab(origin.x, d.x, min.x, max.x, ref enter, ref exit) || !Slab(origin.y, d.y, min.y, max.y, ref enter, ref exit) || !Slab(origin.z, d.z, min.z, max.z, ref enter, ref exit)) continue;
				if (enter < 0 || enter > exit || enter > distance) continue;
				hits.Add(new RaycastHit { collider = c, point = origin + d * enter, distance = enter });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		static bool Slab(float origin, float direction, float min, float max, ref float enter, ref float exit)
		{
			if (direction == 0) return origin >= min && origin <= max;
			float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
			enter = Mathf.Max(enter, Mathf.Min(t1, t2));
			exit = Mathf.Min(exit, Mathf.Max(t1, t2));
			return true;
		}

		// A trigger and a CharacterController, or a collider whose object has a Rigidbody, that begin to
		// overlap send OnTriggerEnter to the scripts of both objects; OnTriggerExit when they part.
		internal static void SendTriggerMessages()
		{
			Collider[] live = Live();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider trigger in live.Where(c => c.isTrigger))
				foreach (Collider other in live)
					if (other.gameObject != trigger.gameObject && (other is CharacterController || other.rigidbody != null) && trigger.Overlaps(other) && !now.Contains((other, trigger)))
						now.Add((trigger, other));
			foreach ((Collider, Collider) pair in now.Where(p => !touching.Contains(p)).ToArray()) Send("OnTriggerEnter", pair);
			foreach ((Collider, Collider) pair in touching.Where(p => !now.Contains(p) && p.Item1.InActiveScene() && p.Item2.InActiveScene()).ToArray()) Send("OnTriggerExit", pair);
			touching = now;
		}

		static void Send(string message, (Collider, Collider) pair)
		{
			foreach (MonoBehaviour b in pair.Item1.gameObject.components.OfType<MonoBehaviour>().ToArray())
				if (!b.destroyed) b.Send(message, pair.Item2);
			foreach (MonoBehaviour b in pair.Item2.gameObject.components.OfType<MonoBehaviour>().ToArray())
				if (!b.destroyed) b.Send(message, pair.Item1);
		}

		internal static void Clear()
		{
			ignored.Clear();
			touching.Clear();
		}
	}
}
