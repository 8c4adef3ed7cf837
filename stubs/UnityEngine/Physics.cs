// Plain stand-in for the Unity engine (not Unity): 2D bodies, boxes, contacts and line casts.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1;

		public void AddForce (Vector2 force) {
			velocity = new Vector2 (velocity.x + force.x / mass * Time.deltaTime, velocity.y + force.y / mass * Time.deltaTime);
		}
	}

	public class Collider2D : Component {
		public bool isTrigger;
		public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D> ();
	}

	/// <summary>An axis-aligned box centred on the position plus offset; a box of zero width or height touches nothing.</summary>
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2 (1, 1);
		public Vector2 offset;

		Vector2 Centre => new Vector2 (transform.position.x + offset.x, transform.position.y + offset.y);
		bool Solid => size.x > 0 && size.y > 0;

		public bool OverlapPoint (Vector2 point) => Solid
			&& Math.Abs (point.x - Centre.x) * 2 <= size.x && Math.Abs (point.y - Centre.y) * 2 <= size.y;

		internal bool Overlaps (BoxCollider2D other) => Solid && other.Solid
			&& Math.Abs (Centre.x - other.Centre.x) * 2 < size.x + other.size.x
			&& Math.Abs (Centre.y - other.Centre.y) * 2 < size.y + other.size.y;

		/// <summary>Whether the segment from p to q crosses the box (clipped against each side in turn).</summary>
		internal bool Crosses (Vector2 p, Vector2 q) {
			if (!Solid) return false;
			Vector2 c = Centre;
			float from = 0, to = 1, dx = q.x - p.x, dy = q.y - p.y;
			return Clip (-dx, p.x - (c.x - size.x / 2), ref from, ref to) && Clip (dx, c.x + size.x / 2 - p.x, ref from, ref to)
				&& Clip (-dy, p.y - (c.y - size.y / 2), ref from, ref to) && Clip (dy, c.y + size.y / 2 - p.y, ref from, ref to);
		}

		static bool Clip (float d, float room, ref float from, ref float to) {
			if (d == 0) return room >= 0;
			float t = room / d;
			if (d < 0) from = Math.Max (from, t); else to = Math.Min (to, t);
			return from <= to;
		}
	}

	public class Collision2D {
		internal Collision2D (GameObject other) { gameObject = other; }
		public GameObject gameObject { get; }
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public static implicit operator bool (RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D {
		internal static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)> ();

		public static RaycastHit2D Linecast (Vector2 start, Vector2 end, int layerMask = -1) {
			foreach (var b in Frame.Boxes) {
				if ((layerMask & 1 << b.gameObject.layer) != 0 && b.Crosses (start, end)) return new RaycastHit2D { collider = b };
			}
			return default;
		}

		/// <summary>
		/// Moves every body by its velocity, then sends trigger enter, stay and exit, or collision enter once,
		/// to both objects of each pair of boxes that overlap where at least one has a body. No bounce or push.
		/// </summary>
		internal static void Step () {
			foreach (var b in Frame.Scene) {
				var rb = b.GetComponent<Rigidbody2D> ();
				if (rb != null) b.transform.position = b.transform.position + new Vector3 (rb.velocity.x * Time.deltaTime, rb.velocity.y * Time.deltaTime);
			}
			var boxes = Frame.Boxes;
			var bodies = boxes.ConvertAll (b => b.attachedRigidbody != null);
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)> ();
			for (int i = 0; i < boxes.Count; i++) {
				if (!bodies[i]) continue;
				for (int j = 0; j < boxes.Count; j++) {
					if ((bodies[j] && j <= i) || boxes[i].gameObject == boxes[j].gameObject || !boxes[i].Overlaps (boxes[j])) continue;
					var (a, b) = (boxes[i], boxes[j]);
					now.Add ((a, b));
					if (a.isTrigger || b.isTrigger) {
						var message = contacts.Contains ((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
						Frame.Send (a.gameObject, message, b);
						Frame.Send (b.gameObject, message, a);
					} else if (!contacts.Contains ((a, b))) {
						Frame.Send (a.gameObject, "OnCollisionEnter2D", new Collision2D (b.gameObject));
						Frame.Send (b.gameObject, "OnCollisionEnter2D", new Collision2D (a.gameObject));
					}
				}
			}
			foreach (var (a, b) in contacts) {
				if (!now.Contains ((a, b)) && (a.isTrigger || b.isTrigger) && a.gameObject.InScene && b.gameObject.InScene) {
					Frame.Send (a.gameObject, "OnTriggerExit2D", b);
					Frame.Send (b.gameObject, "OnTriggerExit2D", a);
				}
			}
			contacts = now;
		}
	}

	public static class LayerMask {
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> { ["Default"] = 0 };

		public static int NameToLayer (string layerName) {
			if (!layers.TryGetValue (layerName, out int layer)) layers[layerName] = layer = layers.Count;
			return layer;
		}
	}
}
