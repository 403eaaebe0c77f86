// Stand-in for UnityEngine's Object: names, ids, Unity's null test, Instantiate (clones a hierarchy, remapping references inside it), deferred Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		static int _nextId;
		internal readonly int _id = ++_nextId;
		internal string _name;
		internal bool _destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }
		public int GetInstanceID() { return _id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool Dead(Object o) { return ReferenceEquals(o, null) || o._destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }

		public static T Instantiate<T>(T original) where T : Object { return Clone(original, null, false, Vector3.zero, Quaternion.identity); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Clone(original, null, true, position, rotation); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return Clone(original, parent, false, Vector3.zero, Quaternion.identity); }

		static T Clone<T>(T original, Transform parent, bool place, Vector3 position, Quaternion rotation) where T : Object {
			GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>();
			bool building = EngineHost._building;
			EngineHost._building = true;
			GameObject root = CloneTree(src, map);
			foreach (KeyValuePair<Object, Object> p in new List<KeyValuePair<Object, Object>>(map)) {
				if (p.Key is Transform || !(p.Key is Component)) continue;
				Serial.Copy(p.Key, p.Value, map);
				if (p.Key is Behaviour b) ((Behaviour)p.Value)._enabled = b._enabled;
			}
			root.name = src.name + "(Clone)";
			if (parent != null) root.transform.SetParent(parent, false);
			if (place) { root.transform.position = position; root.transform.rotation = rotation; }
			EngineHost._building = building;
			EngineHost.ActivateTree(root);
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map) {
			var go = new GameObject(src.name) { layer = src.layer, tag = src.tag, _activeSelf = src._activeSelf };
			map[src] = go;
			Transform s = src.transform;
			if (s is RectTransform) go.AddRect();
			Transform d = go.transform;
			d._lp = s._lp; d._lr = s._lr; d._ls = s._ls;
			map[s] = d;
			foreach (Component c in src._components.ToArray())
				if (!(c is Transform)) map[c] = go.Add(c.GetType());
			foreach (Transform ch in s._children.ToArray())
				CloneTree(ch.gameObject, map).transform.SetParent(d, false);
			return go;
		}

		public static void Destroy(Object obj) { if (obj != null) EngineHost._toDestroy.Add(obj); }
		public static void DestroyImmediate(Object obj) { EngineHost.DestroyNow(obj); EngineHost.Compact(); }

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject._keep = true;
		}

		/// <summary>
		/// Looks only at components, so a GameObject never comes back even when T is GameObject or
		/// Object, while Unity's search finds active GameObjects too; FindObjectOfType(Type) below
		/// carries the same limit.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object {
			var list = new List<T>();
			foreach (GameObject go in EngineHost._objects.ToArray())
				if (!go._destroyed && go.activeInHierarchy)
					foreach (Component c in go._components)
						if (c is T t) list.Add(t);
			return list.ToArray();
		}

		public static T FindObjectOfType<T>() where T : Object {
			T[] all = FindObjectsOfType<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public static Object FindObjectOfType(Type type) {
			foreach (Object o in FindObjectsOfType<Object>())
				if (type.IsInstanceOfType(o)) return o;
			return null;
		}
	}

	// Unity's serializer as Instantiate and AddComponent see it: which fields carry over, copied by value with references remapped.
	static class Serial {
		static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

		static bool Serializable(Type t) {
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			// A jagged array such as int[][] or a nested List<List<int>> passes here, though
			// Unity's serializer skips fields of such multilevel types.
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || (t.Namespace ?? "").StartsWith("System")) return false;
			return t.IsValueType || t.IsSerializable;
		}

		internal static FieldInfo[] Fields(Type type) {
			FieldInfo[] r;
			if (_fields.TryGetValue(type, out r)) return r;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))
						list.Add(f);
			return _fields[type] = list.ToArray();
		}

		internal static void Copy(object src, object dst, Dictionary<Object, Object> map) {
			foreach (FieldInfo f in Fields(src.GetType())) f.SetValue(dst, Value(f.GetValue(src), map));
		}

		static object Value(object v, Dictionary<Object, Object> map) {
			if (v == null) return null;
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object c; return map.TryGetValue(o, out c) ? c : o; }
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			if (v is Array a) {
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(Value(a.GetValue(i), map), i);
				return r;
			}
			if (v is IList l) {
				IList r = (IList)Activator.CreateInstance(t);
				foreach (object e in l) r.Add(Value(e, map));
				return r;
			}
			object n = Activator.CreateInstance(t, true);
			Copy(v, n, map);
			return n;
		}

		// A serialized field is never null in Unity: empty string, empty array or list, a fresh serializable object.
		internal static void Fill(object o) {
			foreach (FieldInfo f in Fields(o.GetType())) {
				Type t = f.FieldType;
				if (f.GetValue(o) != null || typeof(Object).IsAssignableFrom(t) || t.IsAbstract) continue;
				f.SetValue(o, t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t, true));
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		/// <summary>
		/// The type is dropped: unlike Unity, adding a component that carries this attribute does
		/// not also add the component it names.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}
}
