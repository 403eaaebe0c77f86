// Stand-in for UnityEngine.EventSystems: no pointer is ever over the UI.
namespace UnityEngine.EventSystems {
	public class UIBehaviour : MonoBehaviour {
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class EventSystem : UIBehaviour {
		public static EventSystem current { get; set; } = new EventSystem();
		public bool IsPointerOverGameObject(int pointerId) { return false; }
	}
}
