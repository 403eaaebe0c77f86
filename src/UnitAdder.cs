/*
 * Turns single-finger taps in the custom scene into AddUnit messages for the manager object. A
 * touch that starts off the UI, stays within THRESHOLD pixels and ends off the UI is raycast into
 * the world. A map hit sends the hit point, and a unit hit sends that unit's position. Moving too
 * far, starting over the UI or adding a second finger cancels the tap by clearing
 * _oldTouchPosition.
 */
using UnityEngine;

using UnityEngine.EventSystems;


using game;

public class UnitAdder : MonoBehaviour
{
	/// <summary>
	/// 화면 이동에 걸림돌이 되는 픽셀 한계치.
	/// </summary>
	float THRESHOLD;

	public GameObject _mainCamera;
	public GameObject _manager;
	Camera _camera;

	Vector3? _oldMousePosition = null;
	Vector2? _oldTouchPosition = null;
	Vector3 _unitPos;

    void Start()
	{
		// One percent of screen height: on a screen 1920 pixels high, a finger may drift 19.2
		// pixels and still count as a tap.
		THRESHOLD = Screen.height / 100f;
		_camera = _mainCamera.GetComponent<Camera>();
    }

    void Update()
	{
		// Only touch input drives placement here.
		UpdateTouch();
	}

	void UpdateMouse()
	{
        if( Input.GetMouseButtonDown(0) )
		{
			if( IsOverUI() ) { _oldMousePosition = null; }
			else			 { _oldMousePosition = Input.mousePosition; }
		}
		else if( Input.GetMouseButtonUp(0) )
        {
            if( IsOverUI() || _oldMousePosition == null ) { _oldMousePosition = null; return; }
			GameObject obj;
			if( GetMousePosition(_oldMousePosition.Value, out _unitPos, out obj) )
			{
				// 맵.
				if( obj.layer == 8 )
				{
					_manager.SendMessage( "AddUnit", _unitPos );
				}
				// 유닛.
				else if( obj.layer == 9 )
				{
					_manager.SendMessage( "AddUnit", obj.transform.position );
				}
			}
			
			_oldMousePosition = null;
		}
		else if( Input.GetMouseButton(0) )
        {
            if( IsOverUI() || _oldMousePosition == null ) { _oldMousePosition = null; return; }
			if( (Input.mousePosition - _oldMousePosition.Value).magnitude > THRESHOLD )
			{
				_oldMousePosition = null;
            }
		}
	}

	void UpdateTouch()
	{
		if( Input.touchCount == 1 )
		{
            if (     Input.GetTouch(0).phase == TouchPhase.Began    )
			{
				if( IsOverUI() ) { _oldTouchPosition = null; return; }
				else			 { _oldTouchPosition = Input.GetTouch(0).position; }
			}
			else if( Input.GetTouch(0).phase == TouchPhase.Ended    )
			{
                if( IsOverUI() || _oldTouchPosition == null ) { _oldTouchPosition = null; return; }
				GameObject obj;
				if( GetMousePosition(_oldTouchPosition.Value, out _unitPos, out obj) )
				{
					// 맵.
					if( obj.layer == 8 )
					{
						// SendMessage finds AddUnit by its name string, so renaming that method
						// stops placement without a compile error.
						_manager.SendMessage( "AddUnit", _unitPos );
					}
					// 유닛.
					else if( obj.layer == 9 )
					{
						// Sending the unit's own position makes AddUnit test that spot against the
						// placed units' rects, which removes the unit.
						_manager.SendMessage( "AddUnit", obj.transform.position );
					}
				}
				
				_oldTouchPosition = null;
			}
			else if( Input.GetTouch(0).phase == TouchPhase.Moved )
			{
                if( IsOverUI() || _oldTouchPosition == null ) { _oldTouchPosition = null; return; }
				// The distance is measured from where the touch began, not from the previous
				// frame.
				if( ( Input.GetTouch(0).position - _oldTouchPosition.Value ).magnitude > THRESHOLD )
				{
					_oldTouchPosition = null;
                    return;
				}
			}
		}
        else
        {
            // Any touch count other than one drops a pending tap.
            if (_oldTouchPosition != null)
            {
                _oldTouchPosition = null;
            }
        }
    }

    bool GetMousePosition(Vector3 input, out Vector3 pos, out GameObject obj)
    {
        Ray ray = _camera.ScreenPointToRay( input );
        RaycastHit hit;
        // Only layers 8 and 9 can be hit, the same layers the callers check to tell the map from a
        // unit.
        if ( !Physics.Raycast(ray, out hit, Mathf.Infinity, ( 1 << 8 ) | ( 1 << 9 )) )
        {
          obj = null;
          pos = Vector3.zero;
            return false;
        }
        obj = hit.collider.gameObject;
		pos = hit.point;
		// Height is zeroed so units are placed on the ground plane whatever the hit point's y.
		pos.y = 0;
        return true;
    }

	bool IsOverUI()
    {
        // Uses the first touch's finger id, so it needs an active touch.
        if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
        {
            return true;
        }
        else
        {
            return false;
        }
	}
}
