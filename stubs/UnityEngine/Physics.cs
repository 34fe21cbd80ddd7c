// Stands in for the engine (UnityEngine): plain 2D physics. Bodies fall under gravity and take
// forces; colliders meet where their bounding boxes overlap (Host.physicsStep sends the messages).
using System.Linq;

namespace UnityEngine {

	public class Rigidbody2D : Component {

		const float gravity = -9.81f;

		public bool isKinematic;
		public float gravityScale = 1f;
		internal Vector2 velocity, force;

		/// <summary>
		/// A force over the next step: the velocity (mass 1) changes by force × the step time.
		/// </summary>
		public void AddForce(Vector2 force) {
			this.force = this.force + force;
		}

		internal void step(float dt) {
			if(isKinematic) {
				velocity = new Vector2(0, 0);
			} else {
				velocity = velocity + (force + new Vector2(0, gravity * gravityScale)) * dt;
				transform.Translate(velocity * dt);
			}
			force = new Vector2(0, 0);
		}
	}

	public abstract class Collider2D : Component {

		public bool isTrigger;

		public abstract Bounds bounds { get; }
	}

	public class BoxCollider2D : Collider2D {

		public Vector2 size = new Vector2(1, 1);

		public override Bounds bounds {
			get { return Bounds.around(transform, size); }
		}
	}

	/// <summary>
	/// The points are relative to the object's position and scaled with it.
	/// </summary>
	public class PolygonCollider2D : Collider2D {

		public Vector2[] points = new Vector2[0];

		Vector2[] worldPoints() {
			var p = transform.position;
			var s = transform.localScale;
			return points.Select(v => new Vector2(p.x + v.x * s.x, p.y + v.y * s.y)).ToArray();
		}

		public override Bounds bounds {
			get {
				var w = worldPoints();
				float minX = w.Min(v => v.x), maxX = w.Max(v => v.x), minY = w.Min(v => v.y), maxY = w.Max(v => v.y);
				return new Bounds(new Vector3((minX + maxX) / 2, (minY + maxY) / 2, 0), new Vector3(maxX - minX, maxY - minY, 0));
			}
		}

		/// <summary>
		/// Even-odd rule: a ray to the right crosses the outline an odd number of times.
		/// </summary>
		public bool OverlapPoint(Vector2 point) {
			var w = worldPoints();
			bool inside = false;
			for(int i = 0, j = w.Length - 1; i < w.Length; j = i++) {
				if((w[i].y > point.y) != (w[j].y > point.y)
				   && point.x < (w[j].x - w[i].x) * (point.y - w[i].y) / (w[j].y - w[i].y) + w[i].x)
					inside = !inside;
			}
			return inside;
		}
	}

	public class Collision2D {

		public Collider2D collider;

		public GameObject gameObject {
			get { return collider.gameObject; }
		}
	}
}
