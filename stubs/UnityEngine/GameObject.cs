// Stand-in for UnityEngine's GameObject: a named node holding a Transform and components, active or not, found by name or path.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _asset;   // a prefab kept by the host: never in the scene
		internal bool _keep;    // DontDestroyOnLoad
		Transform _transform;

		public int layer;
		public string tag = "Untagged";

		public GameObject(string name) {
			_name = name;
			_transform = new Transform { _gameObject = this };
			_components.Add(_transform);
			EngineHost._objects.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy {
			get { return _activeSelf && (_transform._parent == null ? !_asset : _transform._parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (_activeSelf == value) return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			EngineHost.Changed(this, was);
		}

		public T AddComponent<T>() where T : Component {
			Component c = Add(typeof(T));
			if (c is MonoBehaviour b) EngineHost.Activate(b);
			return (T)c;
		}

		internal Component Add(Type t) {
			if (t == typeof(RectTransform)) return AddRect();
			var c = (Component)Activator.CreateInstance(t, true);
			c._gameObject = this;
			_components.Add(c);
			if (c is MonoBehaviour b) {
				Serial.Fill(b);
				EngineHost._behaviours.Add(b);
			}
			return c;
		}

		// Adding a RectTransform replaces the Transform, as in Unity.
		internal Transform AddRect() {
			if (_transform is RectTransform) return _transform;
			Transform o = _transform;
			var r = new RectTransform { _gameObject = this, _parent = o._parent, _children = o._children, _lp = o._lp, _lr = o._lr, _ls = o._ls };
			foreach (Transform c in r._children) c._parent = r;
			if (o._parent != null) o._parent._children[o._parent._children.IndexOf(o)] = r;
			_components[_components.IndexOf(o)] = r;
			_transform = r;
			o._destroyed = true;
			return r;
		}

		// An engine component that the object lacks is added blank (no scene files exist); scripts are never made up.
		public T GetComponent<T>() {
			foreach (Component c in _components)
				if (c is T t) return t;
			// Unity returns null for any component the object lacks; this stub returns the default
			// only for scripts, abstract types and types outside UnityEngine and UnityEngine.UI.
			Type type = typeof(T);
			if (type.Assembly == typeof(Object).Assembly && (type.Namespace == "UnityEngine" || type.Namespace == "UnityEngine.UI")
				&& typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !typeof(MonoBehaviour).IsAssignableFrom(type))
				return (T)(object)Add(type);
			return default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			var list = new List<T>();
			Collect(this, list, includeInactive);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> list, bool includeInactive) {
			if (!includeInactive && !go._activeSelf) return;
			foreach (Component c in go._components)
				if (c is T t) list.Add(t);
			foreach (Transform ch in go._transform._children) Collect(ch.gameObject, list, includeInactive);
		}

		public void SendMessage(string methodName, object value = null) {
			bool found = false;
			foreach (Component c in _components.ToArray()) {
				if (!(c is MonoBehaviour b)) continue;
				for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
					MethodInfo m = null;
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
						if (mi.Name == methodName && mi.GetParameters().Length <= 1) m = mi;
					if (m == null) continue;
					EngineHost.Call(b, m, m.GetParameters().Length == 1 ? new[] { value } : null);
					found = true;
					break;
				}
			}
			if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal string Path() {
			return _transform._parent == null ? name : _transform._parent.gameObject.Path() + "/" + name;
		}

		// "a/b" matches the end of an object's path, "/a/b" the whole path; only active objects.
		public static GameObject Find(string name) {
			bool rooted = name.StartsWith("/");
			string p = rooted ? name.Substring(1) : name;
			string last = p.Substring(p.LastIndexOf('/') + 1);
			foreach (GameObject go in EngineHost._objects.ToArray()) {
				if (go._destroyed || go.name != last || !go.activeInHierarchy) continue;
				string path = go.Path();
				if (path == p || (!rooted && path.EndsWith("/" + p))) return go;
			}
			return null;
		}
	}
}
