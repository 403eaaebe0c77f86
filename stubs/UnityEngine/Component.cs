// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour: parts of a GameObject; scripts get their messages from EngineHost.
namespace UnityEngine {
	public class Component : Object {
		internal GameObject _gameObject;

		/// <summary>
		/// After the component is destroyed, this stub still returns its old GameObject, where
		/// Unity throws a MissingReferenceException.
		/// </summary>
		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		internal bool _enabled = true;

		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour b) {
					if (value) EngineHost.Activate(b);
					else EngineHost.Disable(b);
				}
			}
		}

		public bool isActiveAndEnabled { get { return _enabled && _gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		internal bool _awoken, _onEnabled, _started;

		public void Invoke(string methodName, float time) { EngineHost.AddTimer(this, methodName, time); }
		public void CancelInvoke() { EngineHost.CancelTimers(this); }
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
