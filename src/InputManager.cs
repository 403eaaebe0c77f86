/*
 * Turns raw touches into three gestures delivered through the callbacks set by RegisterCallback. A
 * short, still tap is a click; two taps within 0.3 s are a double click; a two-finger touch is a
 * group selection spanning the fingers' last positions. _oldPos holds the start and end points,
 * and _oldTouchCount holds the previous frame's count, so gestures fire on count transitions.
 * UpdatePC maps the same gestures to the mouse: right-drag for group select and left-button for
 * clicks.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InputManager : SceneSingleton<InputManager> {
    public delegate void ON_CLICK(Vector2 pos);
    public delegate void ON_DBLCLICK(Vector2 pos);
    public delegate void ON_GROUP_SELECT(Vector2 pos1, Vector2 pos2);

    /// <summary>
    /// All three callbacks are replaced at once; any of them may be null, because each is checked
    /// before it is called.
    /// </summary>
    public void RegisterCallback(ON_CLICK onClick, ON_DBLCLICK onDblClick, ON_GROUP_SELECT onGroupSelect) {
        _onClick = onClick;
        _onDblClick = onDblClick;
        _onGroupSelect = onGroupSelect;
    }

    private const float TOUCH_TIME_THRESHOLD = 0.3f;
    private float TOUCH_DIST_THRESHOLD;

    private bool _checkOverUI = true;

    private Vector2?[] _oldPos = new Vector2?[2];
    private int _oldTouchCount = 0;

    private float _touchStartTime;
    private float _lastClickTime;

    private ON_CLICK _onClick;
    private ON_DBLCLICK _onDblClick;
    private ON_GROUP_SELECT _onGroupSelect;

    void Start() {
        // The movement limit scales with screen height: a screen 1920 pixels tall gives 38.4
        // pixels, and moving farther makes a touch a drag instead of a click.
        TOUCH_DIST_THRESHOLD = Screen.height / 50f;
    }

    void Update() {
        UpdateTouch();
    }

    private void UpdateTouch() {
        if (Input.touchCount == 0) {
            // When both fingers lift in the same frame, group select fires with the positions
            // stored on the last two-finger frame.
            if (_oldTouchCount == 2) {
                OnGroupSelect();
            }

            _touchStartTime = 0;
            _oldPos[0] = null;
            _oldPos[1] = null;
        } else if (Input.touchCount == 1) { // left-drag, 1-finger-touch
            if (IsOverUI()) {
                _touchStartTime = 0;
                _lastClickTime = 0;
            } else {
                if (_oldTouchCount == 2) { // drag-to-touch. needed to touch again
                    // Lifting one of two fingers also ends the group select; the remaining finger
                    // becomes a new start point, and the end point is cleared.
                    OnGroupSelect();
                    _oldPos[0] = Input.GetTouch(0).position;
                    _oldPos[1] = null;
                } else {
                    switch (Input.GetTouch(0).phase) {
                        case TouchPhase.Began:
                            _oldPos[0] = Input.GetTouch(0).position;
                            _touchStartTime = Time.unscaledTime;

                            break;
                        case TouchPhase.Ended:
                            _oldPos[1] = Input.GetTouch(0).position;

                            // A release counts only if the finger moved no farther than the
                            // threshold and was held no longer than 0.3 s.
                            if (!IsOverThreshold()) {

                                if (Time.unscaledTime - _lastClickTime < TOUCH_TIME_THRESHOLD) { // double click
                                    OnDoubleClick();
                                    // Resetting the time makes a third quick tap start a new
                                    // single click instead of another double click.
                                    _lastClickTime = 0;
                                } else {
                                    OnClick();

                                    _lastClickTime = Time.unscaledTime;
                                }
                            }

                            _touchStartTime = 0;
                            break;
                        case TouchPhase.Canceled:
                            _touchStartTime = 0;
                            _lastClickTime = 0;
                            break;
                        default:
                            break;
                    }
                }
            }
        } else if (Input.touchCount == 2) { // right-drag, 2-finger-touch
            // Positions are overwritten on every two-finger frame, so group select uses where the
            // fingers were just before the count dropped. A drop straight from three or more
            // fingers fires no group select.
            _oldPos[0] = Input.GetTouch(0).position;
            _oldPos[1] = Input.GetTouch(1).position;
        }

        // Updated last, so the next frame compares against this frame's count.
        _oldTouchCount = Input.touchCount;
    }

    private void UpdatePC() {
        if (Input.GetMouseButtonDown(1)) {
            _oldPos[0] = Input.mousePosition;
            return;

        } else if (Input.GetMouseButton(1)) {
            return;

        } else if (Input.GetMouseButtonUp(1)) {
            _oldPos[1] = Input.mousePosition;

            OnGroupSelect();

            return;
        } else { // left-drag, 1-finger-touch
            if (IsOverUI()) {
                _touchStartTime = 0;
                _lastClickTime = 0;
                return;
            }

            if (Input.GetMouseButtonDown(0)) {
                _oldPos[0] = Input.mousePosition;

                _touchStartTime = Time.unscaledTime;
            } else if (Input.GetMouseButtonUp(0)) {
                _oldPos[1] = Input.mousePosition;

                if (!IsOverThreshold()) {
                    if (Time.unscaledTime - _lastClickTime < TOUCH_TIME_THRESHOLD) { // double click
                        OnDoubleClick();
                        _lastClickTime = 0;
                    } else {
                        OnClick();

                        _lastClickTime = Time.unscaledTime;
                    }
                }

                _touchStartTime = 0;
            }
        }
    }

    private bool IsOverUI() {
        if (_checkOverUI) {
            if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)) {
                return true;
            }
        }

        return false;
    }

    private bool IsOverThreshold() {
        // A missing start or end point means there was no valid tap, so the caller fires no click.
        if (_oldPos[0] == null || _oldPos[1] == null) {
            return true;
        }

        return ((Vector2)_oldPos[1] - (Vector2)_oldPos[0]).magnitude > TOUCH_DIST_THRESHOLD
            || Time.unscaledTime - _touchStartTime > TOUCH_TIME_THRESHOLD;
    }

    private void OnClick() {
        if (_onClick != null) {
            _onClick((Vector2)_oldPos[0]);
        }
    }

    private void OnDoubleClick() {
        if (_onDblClick != null) {
            _onDblClick((Vector2)_oldPos[0]);
        }
    }

    private void OnGroupSelect() {
        if (_onGroupSelect != null) {
            _onGroupSelect((Vector2)_oldPos[0], (Vector2)_oldPos[1]);
        }
    }
}
