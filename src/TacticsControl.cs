/*
 * Reads touches each frame and turns them into tap, double-tap and two-finger box-selection calls
 * on SelectionManager. _oldPos holds either a tap's start and end or the two finger positions, and
 * _oldTouchCount carries the previous frame's count, so a box selection fires when it drops from
 * two. UpdatePC maps the same gestures to mouse buttons.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TacticsControl : MonoBehaviour {
	private const float TOUCH_TIME_THRESHOLD = 0.3f;
	/// <summary>
	/// Set in Start to one percent of screen height, for example 10.8 pixels on a 1080-pixel
	/// screen.
	/// </summary>
	private float TOUCH_DIST_THRESHOLD;

	private int _oldTouchCount;
	private float _touchStartTime;
	private float _lastClickTime;
	private Vector2?[] _oldPos = new Vector2?[2];
	private bool _checkOverUI = true;

	private void Start() {
		TOUCH_DIST_THRESHOLD = Screen.height / 100f;
		SelectionManager.Init();
	}

	private void Update() {
		UpdateTouch();
	}

	private void UpdateTouch() {
		if( Input.touchCount == 0 ) {
			// Both fingers were lifted in the same frame, so the positions stored on the last
			// two-finger frame become the box corners.
			if( _oldTouchCount == 2 ) {
				GroupSelect();
			}

			_touchStartTime = 0f;
			_oldPos[0] = null;
			_oldPos[1] = null;
		}
		
		if( Input.touchCount == 1 ) {
			if( IsOverUI() ) {
				_touchStartTime = 0f;
				_lastClickTime = 0f;

			} else if( _oldTouchCount == 2 ) {
				GroupSelect();

				_oldPos[0] = Input.GetTouch(0).position;
				_oldPos[1] = null;
				_touchStartTime = 0f;

			} else if( Input.GetTouch(0).phase == TouchPhase.Began ) {
				_oldPos[0] = Input.GetTouch(0).position;
				_touchStartTime = Time.unscaledTime;

			} else if( Input.GetTouch(0).phase == TouchPhase.Ended ) {
				_oldPos[1] = Input.GetTouch(0).position;

				if( !IsOverThreshold() ) {
					// A second tap within 0.3 s of the last is a double tap; zeroing
					// _lastClickTime stops a third tap from counting as another.
					if( Time.unscaledTime - _lastClickTime < TOUCH_TIME_THRESHOLD ) {
						DoubleClick();
						_lastClickTime = 0f;

					} else {
						Click();
						_lastClickTime = Time.unscaledTime;
					}
				}

				_touchStartTime = 0f;

			} else if( Input.GetTouch(0).phase == TouchPhase.Canceled ) {
				_touchStartTime = 0f;
				_lastClickTime = 0f;

			} else {
				// Moved, Stationary
			}
		}

		if( Input.touchCount == 2 ) {
			_oldPos[0] = Input.GetTouch(0).position;
			_oldPos[1] = Input.GetTouch(1).position;
		}

		_oldTouchCount = Input.touchCount;
	}

	private void UpdatePC() {
		if( Input.GetMouseButtonDown( 1 ) ) {
			_oldPos[0] = Input.mousePosition;
			return;
		}
		
		// While the right button is held nothing else is processed, the left button included.
		if( Input.GetMouseButton( 1 ) ) {
			return;
		}
		
		if( Input.GetMouseButtonUp( 1 ) ) {
			_oldPos[1] = Input.mousePosition;
			
			GroupSelect();
			
			return;
		}

		if( IsOverUI() ) {
			_touchStartTime = 0f;
			_lastClickTime = 0f;
			return;
		}
		
		if( Input.GetMouseButtonDown( 0 ) ) {
			_oldPos[0] = Input.mousePosition;
			_touchStartTime = Time.unscaledTime;

		} else if( Input.GetMouseButtonUp( 0 ) ) {
			_oldPos[1] = Input.mousePosition;

			if( !IsOverThreshold() ) {
				if( Time.unscaledTime - _lastClickTime < TOUCH_TIME_THRESHOLD ) {
					DoubleClick();
					_lastClickTime = 0f;

				} else {
					Click();
					_lastClickTime = Time.unscaledTime;
				}
			}

			_touchStartTime = 0f;
		}
	}

	private bool IsOverUI() {
		if( _checkOverUI ) {
			if( EventSystem.current.IsPointerOverGameObject( Input.GetTouch(0).fingerId ) ) {
				return true;
			}
		}
		return false;
	}

	private bool IsOverThreshold() {
		// A missing start or end position, as right after a two-finger gesture, never counts as a
		// tap.
		if( _oldPos[0] == null || _oldPos[1] == null ) {
			return true;
		}
		return ( (Vector2)_oldPos[1] - (Vector2)_oldPos[0] ).magnitude > TOUCH_DIST_THRESHOLD || // 너무 멀리 움직였으면
				Time.unscaledTime - _touchStartTime > TOUCH_TIME_THRESHOLD; // 너무 오래 터치했으면
	}

	private void Click() {
		SelectionManager.Click( (Vector2)_oldPos[0] );
	}

	private void DoubleClick() {
		SelectionManager.DoubleClick( (Vector2)_oldPos[0] );
	}

	private void GroupSelect() {
		SelectionManager.GroupSelect( (Vector2)_oldPos[0], (Vector2)_oldPos[1] );
	}
}
