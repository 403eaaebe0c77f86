// Stand-in for the Unity player loop: the host (the example) steps frames, builds scenes, fills prefabs, sprites and clips, feeds input.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class EngineHost {
		const double DT = 0.04;   // 25 fixed frames a second; one step = one fixed frame + one Update + one OnGUI

		// Builds the named scene (called by SceneManager.LoadScene after the old scene's roots are gone).
		public static Action<string> SceneBuilder;
		public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
		public static readonly Dictionary<string, Sprite> Sprites = new Dictionary<string, Sprite>();
		public static readonly Dictionary<string, AudioClip> Clips = new Dictionary<string, AudioClip>();
		// The GUI labels drawn in the last frame's OnGUI pass.
		public static readonly List<string> Labels = new List<string>();
		// Exceptions thrown by script messages: logged and kept, and the frame goes on, as in Unity.
		public static readonly List<Exception> Exceptions = new List<Exception>();

		internal static readonly List<GameObject> _objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> _toDestroy = new List<Object>();
		internal static bool _building;
		internal static string _pendingScene;
		// Answers of the package stand-ins, given at the end of the frame, as a store's come later.
		internal static readonly List<Action> _nextFrame = new List<Action>();

		class Timer { public MonoBehaviour b; public string name; public double due; public bool off; }
		static readonly List<Timer> _timers = new List<Timer>();
		static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

		// A prefab: an object outside the scene (never awake, updated or found), registered for Resources.Load.
		public static GameObject AddPrefab(string path) {
			var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1)) { _asset = true };
			Prefabs[path] = go;
			return go;
		}

		public static Sprite AddSprite(string path) {
			var s = new Sprite { name = path.Substring(path.LastIndexOf('/') + 1) };
			Sprites[path] = s;
			return s;
		}

		public static void AddClip(string path) {
			Clips[path] = new AudioClip { name = path.Substring(path.LastIndexOf('/') + 1) };
		}

		// Fingers held from the next frame on (screen pixels); none = all lifted. Phases come from the frame before.
		public static void Touch(params Vector2[] fingers) { Input._held = Array.ConvertAll(fingers, f => (Vector2?)f); }

		// A click on the object's Button, as the event system sends it: its onClick runs unless it is not interactable or a later
		// sibling that shows an Image is drawn over it and takes the click; null when it ran, else why not.
		public static string Click(GameObject go) {
			UI.Button button = null;
			foreach (Component c in go._components)
				if (c is UI.Button b) button = b;
			if (button == null) throw new ArgumentException("no Button at " + go.Path());
			if (!button.interactable || !button.isActiveAndEnabled) return "is disabled";
			Transform parent = go.transform._parent;
			for (int i = parent._children.IndexOf(go.transform) + 1; i < parent._children.Count; i++) {
				GameObject over = parent._children[i].gameObject;
				if (over._activeSelf && over._components.Exists(c => c is UI.Image)) return "is covered by " + over.name;
			}
			try { button.onClick.Invoke(); } catch (TargetInvocationException e) { Fail(e.InnerException); }
			return null;
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Step(); }

		public static void Step() {
			LoadPending();
			Input.Advance();
			Time._unscaled += DT;
			Time._time += DT * Time.timeScale;
			RunStarts();
			while (Time._fixedTime + DT <= Time._time + 1e-9) {
				Time._fixedTime += DT;
				Time._inFixed = true;
				try { Pass("FixedUpdate"); } finally { Time._inFixed = false; }
			}
			RunStarts();
			Pass("Update");
			RunTimers();
			Labels.Clear();
			Pass("OnGUI");
			while (_toDestroy.Count > 0) {
				Object[] list = _toDestroy.ToArray();
				_toDestroy.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
			Compact();
			Action[] answers = _nextFrame.ToArray();
			_nextFrame.Clear();
			foreach (Action answer in answers) answer();
			Input._prevHeld = Input._held;
			LoadPending();
		}

		static void LoadPending() {
			while (_pendingScene != null) {
				string name = _pendingScene;
				_pendingScene = null;
				foreach (GameObject go in _objects.ToArray())
					if (!go._destroyed && go.transform._parent == null && !go._asset && !go._keep) DestroyNow(go);
				Compact();
				Time._levelLoad = Time._time;
				_building = true;
				try { if (SceneBuilder != null) SceneBuilder(name); } finally { _building = false; }
				foreach (GameObject go in _objects.ToArray())
					if (go.transform._parent == null) ActivateTree(go);
			}
		}

		static void RunStarts() {
			for (bool again = true; again; ) {
				again = false;
				foreach (MonoBehaviour b in _behaviours.ToArray())
					if (!b._started && b._onEnabled && !b._destroyed) {
						b._started = true;
						Send(b, "Start");
						again = true;
					}
			}
		}

		static void Pass(string message) {
			foreach (MonoBehaviour b in _behaviours.ToArray())
				if (b._started && b._onEnabled && !b._destroyed) Send(b, message);
		}

		internal static MethodInfo Method(Type type, string name) {
			MethodInfo m;
			if (_methods.TryGetValue((type, name), out m)) return m;
			for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return _methods[(type, name)] = m;
		}

		internal static void Send(MonoBehaviour b, string message) {
			MethodInfo m = Method(b.GetType(), message);
			if (m != null) Call(b, m, null);
		}

		internal static void Call(MonoBehaviour b, MethodInfo m, object[] args) {
			try { m.Invoke(b, args); } catch (TargetInvocationException e) { Fail(e.InnerException); }
		}

		static void Fail(Exception e) {
			Exceptions.Add(e);
			Debug.LogException(e);
		}

		// Awake once when the object is first active, OnEnable when it becomes active and enabled.
		internal static void Activate(MonoBehaviour b) {
			if (_building || b._destroyed || !b.gameObject.activeInHierarchy) return;
			if (!b._awoken) {
				b._awoken = true;
				Send(b, "Awake");
				if (b._destroyed || !b.gameObject.activeInHierarchy) return;
			}
			if (b._enabled && !b._onEnabled) {
				b._onEnabled = true;
				Send(b, "OnEnable");
			}
		}

		internal static void Disable(MonoBehaviour b) {
			if (!b._onEnabled) return;
			b._onEnabled = false;
			Send(b, "OnDisable");
		}

		internal static void ActivateTree(GameObject go) {
			if (!go.activeInHierarchy) return;
			foreach (Component c in go._components.ToArray())
				if (c is MonoBehaviour b) Activate(b);
			foreach (Transform ch in go.transform._children.ToArray()) ActivateTree(ch.gameObject);
		}

		static void DeactivateTree(GameObject go) {
			foreach (Component c in go._components.ToArray())
				if (c is MonoBehaviour b) Disable(b);
			foreach (Transform ch in go.transform._children.ToArray()) DeactivateTree(ch.gameObject);
		}

		internal static void Changed(GameObject go, bool wasActive) {
			bool now = go.activeInHierarchy;
			if (now && !wasActive) ActivateTree(go);
			else if (!now && wasActive) DeactivateTree(go);
		}

		internal static void DestroyNow(Object o) {
			if (ReferenceEquals(o, null) || o._destroyed) return;
			GameObject go = o as GameObject;
			if (go == null) {
				var c = (Component)o;
				if (c is Transform) { Debug.LogError("Can't destroy Transform component"); return; }
				if (c is MonoBehaviour b) {
					Disable(b);
					if (b._awoken) Send(b, "OnDestroy");
				}
				c._gameObject._components.Remove(c);
				c._destroyed = true;
				return;
			}
			foreach (Component c in go._components.ToArray())
				if (c is MonoBehaviour b) {
					Disable(b);
					if (b._awoken) Send(b, "OnDestroy");
				}
			foreach (Transform ch in go.transform._children.ToArray()) DestroyNow(ch.gameObject);
			Transform t = go.transform;
			if (t._parent != null) t._parent._children.Remove(t);
			foreach (Component c in go._components) c._destroyed = true;
			go._destroyed = true;
		}

		internal static void Compact() {
			_objects.RemoveAll(g => g._destroyed);
			_behaviours.RemoveAll(b => b._destroyed);
		}

		// Invoke: the method is called by name once Time.time reaches the due time (scaled time, so a pause holds it).
		internal static void AddTimer(MonoBehaviour b, string name, float delay) {
			_timers.Add(new Timer { b = b, name = name, due = Time.time + delay });
		}

		internal static void CancelTimers(MonoBehaviour b) {
			foreach (Timer t in _timers)
				if (ReferenceEquals(t.b, b)) t.off = true;
			_timers.RemoveAll(t => t.off);
		}

		static void RunTimers() {
			foreach (Timer t in _timers.ToArray()) {
				if (t.off || t.due > Time._time + 1e-6) continue;
				t.off = true;
				if (t.b._destroyed) continue;
				MethodInfo m = Method(t.b.GetType(), t.name);
				if (m != null) Call(t.b, m, null);
				else Debug.LogError("Trying to Invoke method: " + t.b.GetType().Name + "." + t.name + " couldn't be called.");
			}
			_timers.RemoveAll(t => t.off);
		}
	}
}
