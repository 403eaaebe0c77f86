// Stand-in for UnityEngine's Camera: a top-down orthographic view; a screen pixel maps to the ground point under it, turned by the camera's yaw.
namespace UnityEngine {
	public class Camera : Behaviour {
		public float orthographicSize = 5;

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

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }
		Quaternion Yaw { get { return Quaternion.Euler(0, transform.eulerAngles.y, 0); } }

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
