// Stand-in for UnityEngine's Camera: a top-down view, orthographic or seen from its height; a screen pixel maps to the ground point under it, turned by the camera's yaw.
namespace UnityEngine {
	public class Camera : Behaviour {
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main {
			get {
				foreach (GameObject go in EngineHost._objects.ToArray())
					if (!go._destroyed && go.tag == "MainCamera" && go.activeInHierarchy)
						foreach (Component c in go._components)
							if (c is Camera cam && cam.enabled) return cam;
				return null;
			}
		}

		public int pixelHeight { get { return Screen.height; } }

		// The ground's half height in view: the orthographic size, or what the field of view spans from the camera's height.
		float UnitsPerPixel { get { return 2 * (orthographic ? orthographicSize : transform.position.y * (float)System.Math.Tan(fieldOfView * System.Math.PI / 360)) / Screen.height; } }
		// The turn about the vertical, read off the camera's right, which a tilt about it leaves as it is.
		Quaternion Yaw {
			get {
				Vector3 right = transform.right;
				return Quaternion.Euler(0, (float)(System.Math.Atan2(-right.z, right.x) * 180 / System.Math.PI), 0);
			}
		}

		// Straight down from the camera's height, through the world point under the pixel.
		public Ray ScreenPointToRay(Vector3 pos) {
			float k = UnitsPerPixel;
			Vector3 offset = Yaw * new Vector3((pos.x - Screen.width / 2f) * k, 0, (pos.y - Screen.height / 2f) * k);
			return new Ray(transform.position + offset, Vector3.down);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			float k = UnitsPerPixel;
			Vector3 d = Quaternion.Inverse(Yaw) * (position - transform.position);
			return new Vector3(d.x / k + Screen.width / 2f, d.z / k + Screen.height / 2f, -d.y);
		}
	}
}
