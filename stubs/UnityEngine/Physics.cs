// Stand-in for UnityEngine's physics: BoxColliders hit by Physics.Raycast through a layer mask; rigid bodies do not move.
namespace UnityEngine {
	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit {
		public Vector3 point;
		public Collider collider;
	}

	public abstract class Collider : Behaviour { }

	public class BoxCollider : Collider {
		public Vector3 center = Vector3.zero, size = Vector3.one;
	}

	public enum ForceMode { Impulse }

	public class Rigidbody : Component {
		public float mass = 1;
		/// <summary>
		/// Does nothing in this stub, unlike Unity, which pushes the body away from the explosion
		/// point.
		/// </summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode) { }
	}

	public static class Physics {
		public const int DefaultRaycastLayers = ~(1 << 2);

		// The nearest enabled BoxCollider on an active object whose layer is in the mask; a ray starting inside a box misses it.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
			hitInfo = new RaycastHit();
			bool found = false;
			float best = maxDistance;
			foreach (GameObject go in EngineHost._objects) {
				if (go._destroyed || (layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy) continue;
				foreach (Component c in go._components) {
					if (!(c is BoxCollider box) || !box.enabled) continue;
					Vector3 o = go.transform.InverseTransformPoint(ray.origin) - box.center;
					Vector3 d = go.transform.InverseTransformPoint(ray.origin + ray.direction) - box.center - o;
					float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
					for (int i = 0; i < 3; i++) {
						float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
						float h = (i == 0 ? box.size.x : i == 1 ? box.size.y : box.size.z) / 2;
						if (System.Math.Abs(di) < 1e-9f) {
							if (oi < -h || oi > h) exit = float.NegativeInfinity;
							continue;
						}
						float t1 = (-h - oi) / di, t2 = (h - oi) / di;
						enter = System.Math.Max(enter, System.Math.Min(t1, t2));
						exit = System.Math.Min(exit, System.Math.Max(t1, t2));
					}
					if (enter > exit || enter < 0 || enter > best) continue;
					best = enter;
					found = true;
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * enter, collider = box };
				}
			}
			return found;
		}
	}
}
