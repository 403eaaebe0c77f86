// Stand-in for UnityEditor.Events.UnityEventTools: the editor's wiring of an event's persistent listeners, used by the scenes built in code.
using UnityEngine.Events;

namespace UnityEditor.Events {
	public static class UnityEventTools {
		public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call) { unityEvent.AddPersistent(call, null); }
		// The argument a call is wired with (a bool, a string or an enum value), kept as text as the scene keeps it.
		public static void AddPersistentListener<T>(UnityEventBase unityEvent, UnityAction<T> call, T argument) { unityEvent.AddPersistent(call, argument); }
	}
}
