// Stand-in for UnityEngine's Transform and RectTransform: parent and children, local and world position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		internal Transform _parent;
		internal List<Transform> _children = new List<Transform>();
		internal Vector3 _lp;
		internal Quaternion _lr = Quaternion.identity;
		internal Vector3 _ls = Vector3.one;

		public Transform parent { get { return _parent; } set { SetParent(value); } }
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public int childCount { get { return _children.Count; } }
		public Transform GetChild(int index) { return _children[index]; }

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays) {
			if (ReferenceEquals(p, _parent)) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool was = gameObject.activeInHierarchy;
			if (_parent != null) _parent._children.Remove(this);
			_parent = p;
			if (p != null) p._children.Add(this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				_ls = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
			}
			EngineHost.Changed(gameObject, was);
		}

		public void SetAsLastSibling() {
			// A root keeps its place here, unlike Unity, which also moves a root object to the end
			// of the scene's list.
			if (_parent == null) return;
			_parent._children.Remove(this);
			_parent._children.Add(this);
		}

		// A child the scene lacks is made blank, since no scene files exist.
		public Transform Find(string n) {
			Transform t = this;
			foreach (string part in n.Split('/')) {
				Transform next = null;
				foreach (Transform c in t._children)
					if (c.name == part) { next = c; break; }
				// Unity's Find gives null for a missing child; this stub makes and attaches one,
				// so Find always returns a transform.
				if (next == null) {
					next = new GameObject(part).transform;
					next.SetParent(t, false);
				}
				t = next;
			}
			return t;
		}

		public Vector3 localPosition { get { return _lp; } set { _lp = value; } }
		public Quaternion localRotation { get { return _lr; } set { _lr = value; } }
		public Vector3 localScale { get { return _ls; } set { _ls = value; } }
		public Vector3 localEulerAngles { get { return _lr.eulerAngles; } set { _lr = Quaternion.Euler(value); } }

		public Vector3 position {
			get { return _parent == null ? _lp : _parent.TransformPoint(_lp); }
			set { _lp = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return _parent == null ? _lr : _parent.rotation * _lr; }
			set { _lr = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return _parent == null ? _ls : Vector3.Scale(_parent.lossyScale, _ls); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		internal Vector3 TransformPoint(Vector3 p) {
			Vector3 v = _lp + _lr * Vector3.Scale(_ls, p);
			return _parent == null ? v : _parent.TransformPoint(v);
		}

		internal Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 v = Quaternion.Inverse(_lr) * ((_parent == null ? p : _parent.InverseTransformPoint(p)) - _lp);
			return new Vector3(v.x / _ls.x, v.y / _ls.y, v.z / _ls.z);
		}

		public void LookAt(Vector3 worldPosition) {
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public sealed class RectTransform : Transform { }
}
