// Stand-in for UnityEngine.Events: listeners added at run time, and the persistent ones a scene wires (kept by target and method name, copied with the object), called by Invoke.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public class PersistentCall {
		public Object _target;
		public string _method;
		public string _argument;

		internal void Invoke() {
			foreach (MethodInfo m in _target.GetType().GetMethods()) {
				ParameterInfo[] ps = m.GetParameters();
				if (m.Name != _method || ps.Length != (_argument == null ? 0 : 1)) continue;
				Type type = _argument == null ? null : ps[0].ParameterType;
				m.Invoke(_target, _argument == null ? null : new[] { type.IsEnum ? Enum.Parse(type, _argument) : Convert.ChangeType(_argument, type, CultureInfo.InvariantCulture) });
				return;
			}
			throw new MissingMethodException(_target.GetType().Name, _method);
		}
	}

	[Serializable]
	public class UnityEventBase {
		[SerializeField] List<PersistentCall> _persistentCalls = new List<PersistentCall>();

		internal void AddPersistent(Delegate call, object argument) {
			_persistentCalls.Add(new PersistentCall { _target = (Object)call.Target, _method = call.Method.Name, _argument = argument == null ? null : Convert.ToString(argument, CultureInfo.InvariantCulture) });
		}

		protected void InvokePersistent() {
			foreach (PersistentCall c in _persistentCalls.ToArray()) c.Invoke();
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase {
		readonly List<UnityAction> _calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { _calls.Add(call); }
		public void Invoke() {
			InvokePersistent();
			foreach (UnityAction c in _calls.ToArray()) c();
		}
	}

	/// <summary>
	/// Unlike Unity's UnityEvent&lt;T0&gt;, this one keeps no persistent calls: Invoke runs only
	/// the listeners added by AddListener, in the order they were added.
	/// </summary>
	[Serializable]
	public class UnityEvent<T0> {
		readonly List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { _calls.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in _calls.ToArray()) c(arg0); }
	}
}
