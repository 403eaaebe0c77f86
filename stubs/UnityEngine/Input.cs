// Stand-in for UnityEngine's Input: touches fed by EngineHost, phases worked out from the frame before; the mouse follows finger 0, as on a phone.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	// No keyboard on a phone: no key is ever down.
	public enum KeyCode { Minus = 45, Equals = 61, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		internal static Vector2?[] _held = new Vector2?[0], _prevHeld = new Vector2?[0];
		static Touch[] _touches = new Touch[0];
		static Vector2 _mouse;

		// A finger held now and not before has Began; held in both Moved or Stationary; held before and not now Ended.
		internal static void Advance() {
			var list = new List<Touch>();
			for (int i = 0; i < Math.Max(_held.Length, _prevHeld.Length); i++) {
				Vector2? now = i < _held.Length ? _held[i] : null, before = i < _prevHeld.Length ? _prevHeld[i] : null;
				if (now != null) {
					Vector2 d = before == null ? Vector2.zero : now.Value - before.Value;
					list.Add(new Touch { fingerId = i, position = now.Value,
						phase = before == null ? TouchPhase.Began : d == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved });
				} else if (before != null) {
					list.Add(new Touch { fingerId = i, position = before.Value, phase = TouchPhase.Ended });
				}
			}
			_touches = list.ToArray();
			if (_touches.Length > 0 && _touches[0].fingerId == 0) _mouse = _touches[0].position;
		}

		public static int touchCount { get { return _touches.Length; } }
		public static Touch GetTouch(int index) { return _touches[index]; }

		public static Vector3 mousePosition { get { return _mouse; } }

		static TouchPhase? Finger0(int button) {
			return button == 0 && _touches.Length > 0 && _touches[0].fingerId == 0 ? _touches[0].phase : (TouchPhase?)null;
		}
		public static bool GetMouseButton(int button) { TouchPhase? p = Finger0(button); return p != null && p != TouchPhase.Ended; }
		public static bool GetMouseButtonDown(int button) { return Finger0(button) == TouchPhase.Began; }
		public static bool GetMouseButtonUp(int button) { return Finger0(button) == TouchPhase.Ended; }

		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(string name) { return false; }
	}
}
