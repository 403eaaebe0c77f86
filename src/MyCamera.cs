/*
 * Controls a three-level camera rig: this object pans across the ground plane, its child "Tilt"
 * pitches, and Tilt's child "Camera" zooms along its local z. Update runs the touch path: one
 * finger pans, two fingers pinch-zoom, twist to rotate about the vertical axis and pan by their
 * midpoint, and three or more tilt by vertical drag. UpdatePC maps the same controls to mouse and
 * keys. Pan and zoom speed scale with zoom distance through GetRatioByHeight, and each input
 * update ends by clamping x and z to the bounds. Set places the rig directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Analytics;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class MyCamera : MonoBehaviour {
	/// <summary>
	/// When true, IsOverUI asks the EventSystem whether the first touch is over a UI element, and
	/// such a press produces no pan.
	/// </summary>
	public bool _checkOverUI = false;

	// Max divide height value
	private const float RATIO_BY_HEIGHT = 0.75f;

	private GameObject _tiltObj, _cameraObj;
	private Transform _transform, _tiltTransform, _cameraTransform;

	/// <summary>
	/// Null means no mouse drag is in progress; the first held frame only records the position.
	/// </summary>
	private Vector3? _oldMousePosition;
	private Vector3 _velocity;

	private const float ZOOM_VAL = 0.5f, ROTATE_VAL = 1f;
	private Vector2 _oldTouchVector;
	private float _oldTouchDistance;
	private Vector2 _oldCenterPosition;
	/// <summary>
	/// Previous screen positions of the first two touches; both are cleared when no finger is down.
	/// </summary>
	private Vector2?[] _oldTouchPositions = new Vector2?[2];
	/// <summary>
	/// Touch count from the previous frame; when it differs, the next frame only re-seeds the
	/// stored positions, so adding or lifting a finger causes no jump.
	/// </summary>
	private int _oldTouchCount;
	private Vector2 _velocity2;

	/// <summary>
	/// Tilt degrees per pixel of vertical drag, 100 degrees over the full screen height, e.g. 0.1
	/// on a 1000-pixel-high view.
	/// </summary>
	private float TILT_RATIO;

	/// <summary>
	/// Scratch vector: a copied position or angle set is edited here, then assigned back to the
	/// transform.
	/// </summary>
	private Vector3 _temp = new Vector3();

	private Camera _camera;

	/// <summary>
	/// World x and z bounds for the rig, enforced by CheckPosition after each input update.
	/// </summary>
	public float MIN_X = -100f, MAX_X = 100f;
	public float MIN_Z = -100f, MAX_Z = 100f;

	public bool ENABLE_ZOOM = true, ENABLE_ROTATE = true, ENABLE_TILE = true;

	/// <summary>
	/// Compared against the absolute local z of the Camera child, so the camera may sit on negative
	/// z.
	/// </summary>
	public float MIN_ZOOM = 20f, MAX_ZOOM = 100f;
	public float MIN_TILT = 10f, MAX_TILT = 90f;

	public float ZOOM_MULTIFIER = 1f;
	public float ROTATE_MULTIFIER = 1f;


	void Start () {
		
		// Requires children named "Tilt" and "Tilt/Camera", the latter with a Camera component; if
		// either is missing, Find returns null and reading gameObject throws.
		_tiltObj = transform.Find ("Tilt").gameObject;
		_cameraObj = _tiltObj.transform.Find ("Camera").gameObject;
		
		_transform = transform;
		_tiltTransform = _tiltObj.transform;
		_cameraTransform = _cameraObj.transform;
		_camera = _cameraObj.GetComponent<Camera> ();

		if (_transform.position.x < MIN_X || _transform.position.x > MAX_X || _transform.position.z < MIN_Z || _transform.position.z > MAX_Z)
			Debug.LogError ("Invalid position value:" + _transform.position);

		if (Mathf.Abs (_cameraTransform.localPosition.z) < MIN_ZOOM || Mathf.Abs (_cameraTransform.localPosition.z) > MAX_ZOOM)
			Debug.LogError ("Invalid zoom value:" + _cameraTransform.localPosition.z);

		// eulerAngles.x lies in 0 to 360, so a slight upward pitch reads as about 350 and is
		// reported here.
		if (_tiltTransform.localRotation.eulerAngles.x < MIN_TILT || _tiltTransform.localRotation.eulerAngles.x > MAX_TILT)
			Debug.LogError ("Invalid tilt value:" + _tiltTransform.localRotation.eulerAngles.x);

		TILT_RATIO = 100 / (float)_camera.pixelHeight;
	}
	
	void Update() {
		UpdateTouch ();
	}

	void UpdatePC() {

		if ( Input.GetMouseButton( 0 ) ) {
			if ( IsOverUI() )
				return;

			if ( _oldMousePosition == null )
				_oldMousePosition = Input.mousePosition;
			else {
				Vector3 mp = Input.mousePosition;

				// The rig moves opposite the mouse, scaled by zoom: a 10-pixel move right at ratio
				// 0.05 shifts it 0.5 units along -right.
				_velocity = (Vector3)( _oldMousePosition - mp ) * GetRatioByHeight();
				_transform.position += _transform.right * _velocity.x + _transform.forward * _velocity.y;

				_oldMousePosition = mp;
			}


		} else {
			_oldMousePosition = null;
		}

		if ( ENABLE_ZOOM ) {
			if ( Input.GetKey( KeyCode.Equals ) ) {
				// Equals adds 0.5 to local z each frame, moving a camera on negative z toward the
				// rig; the step is applied only while |z| stays at or above MIN_ZOOM.
				_temp = _cameraTransform.localPosition;
				_temp.z += ZOOM_VAL;
				if ( Mathf.Abs( _temp.z ) >= MIN_ZOOM )
					_cameraTransform.localPosition = _temp;
			} else if ( Input.GetKey( KeyCode.Minus ) ) {
				_temp = _cameraTransform.localPosition;
				_temp.z -= ZOOM_VAL; 
				if ( Mathf.Abs( _temp.z ) <= MAX_ZOOM )
					_cameraTransform.localPosition = _temp;
			}
		}

		if ( ENABLE_ROTATE ) {
			if (Input.GetKey (KeyCode.LeftArrow)) {
				// Arrow keys turn the rig 1 degree per frame about world up through its own
				// position.
				_transform.RotateAround (_transform.position, Vector3.up, ROTATE_VAL);
			} else if ( Input.GetKey( KeyCode.RightArrow ) ) {
				_transform.RotateAround (_transform.position, Vector3.up, -ROTATE_VAL);
			}
		}

		if ( ENABLE_TILE ) {
			if ( Input.GetKey( KeyCode.UpArrow ) ) {
				_temp = _tiltTransform.localRotation.eulerAngles;
				// Up and Down change tilt by 1 degree per frame, clamped to MIN_TILT and MAX_TILT.
				float tempX = Mathf.Min( _temp.x + 1, MAX_TILT );
				_tiltTransform.localRotation = Quaternion.Euler( tempX, _temp.y, _temp.z );
			} else if ( Input.GetKey( KeyCode.DownArrow ) ) {
				_temp = _tiltTransform.localRotation.eulerAngles;
				float tempX = Mathf.Max( _temp.x - 1, MIN_TILT );
				_tiltTransform.localRotation = Quaternion.Euler( tempX, _temp.y, _temp.z );
			}
		}

		CheckPosition ();
	}

	void UpdateTouch() {
		if ( Input.touchCount == 0 ) {
			_oldTouchPositions[0] = null;
			_oldTouchPositions[1] = null;
		} else if ( Input.touchCount == 1 ) {
			// A single finger that has ended or been canceled is skipped; the early return also
			// leaves _oldTouchCount and the position clamp unchanged this frame.
			if ( IsOverUI() || ( Input.GetTouch( 0 ).phase == TouchPhase.Ended || Input.GetTouch( 0 ).phase == TouchPhase.Canceled ) )
				return;

			if ( _oldTouchCount != 1 ) {
				_oldTouchPositions[0] = Input.GetTouch( 0 ).position;
				_oldTouchPositions[1] = null;
			} else {
				Vector2 touchPosition = Input.GetTouch( 0 ).position;
				_velocity2 = (Vector2)( _oldTouchPositions[0] - touchPosition ) * GetRatioByHeight();
				_transform.position += _transform.right * _velocity2.x + _transform.forward * _velocity2.y;
				_oldTouchPositions[0] = touchPosition;
			}
		} else if ( Input.touchCount == 2 ) {
			if ( _oldTouchCount != 2 ) {
				_oldTouchPositions[0] = Input.GetTouch( 0 ).position;
				_oldTouchPositions[1] = Input.GetTouch( 1 ).position;
				// First two-finger frame: stores the finger vector, its length and the midpoint as
				// references for the next frame.
				_oldTouchVector = (Vector2)( _oldTouchPositions[0] - _oldTouchPositions[1] );
				_oldTouchDistance = _oldTouchVector.magnitude;
				_oldCenterPosition = (Vector2)( _oldTouchPositions[0] + _oldTouchPositions[1] ) / 2;
				
			} else { 
				Vector2[] localTouchPositions = new Vector2[] { Input.GetTouch( 0 ).position, Input.GetTouch( 1 ).position };

				Vector2 touchVector = localTouchPositions[0] - localTouchPositions[1];
				float touchDistance = touchVector.magnitude;
				
				if ( ENABLE_ZOOM ) {
					_temp = _cameraTransform.localPosition;
					// Spreading the fingers raises z: a 40-pixel growth at ratio 0.05 adds 2
					// units. The whole step is dropped if |z| would leave the zoom range.
					_temp.z += (touchDistance - _oldTouchDistance) * GetRatioByHeight() * ZOOM_MULTIFIER;
					if( Mathf.Abs( _temp.z ) >= MIN_ZOOM && Mathf.Abs( _temp.z ) <= MAX_ZOOM ) {
						_cameraTransform.localPosition = _temp;
					}
				}

				if ( ENABLE_ROTATE ) {
					// Vector2.Angle is unsigned, so CheckLeft supplies the turn direction.
					int leftR = CheckLeft( touchVector, _oldTouchVector ) ? 1 : -1;
					_transform.RotateAround( _transform.position, Vector3.up, Vector2.Angle( touchVector, _oldTouchVector ) * leftR * ROTATE_MULTIFIER);
				}

				// The two-finger midpoint pan is gated by ENABLE_ZOOM.
				if ( ENABLE_ZOOM ) {
					Vector2 centerPosition = ( localTouchPositions[0] + localTouchPositions[1] ) / 2;
					_velocity2 = ( _oldCenterPosition - centerPosition ) * GetRatioByHeight();
								
					_transform.position += _transform.right * _velocity2.x + _transform.forward * _velocity2.y;
					_oldCenterPosition = centerPosition;
				}

				_oldTouchPositions[0] = localTouchPositions[0];
				_oldTouchPositions[1] = localTouchPositions[1];
				_oldTouchVector = touchVector;
				_oldTouchDistance = touchDistance;
			}
		} else {
			// Three or more fingers tilt using only the first two touches; with tilting disabled
			// the method returns before updating the stored touch count.
			if ( !ENABLE_TILE )
				return;

			if ( _oldTouchCount < 3 ) {
				_oldTouchPositions[0] = Input.GetTouch( 0 ).position;
				_oldTouchPositions[1] = Input.GetTouch( 1 ).position;
				_oldTouchVector = (Vector2)( _oldTouchPositions[0] - _oldTouchPositions[1] );
				_oldTouchDistance = _oldTouchVector.magnitude;
				_oldCenterPosition = (Vector2)( _oldTouchPositions[0] + _oldTouchPositions[1] ) / 2;
			} else { 
				Vector2[] localTouchPositions = new Vector2[] { Input.GetTouch( 0 ).position, Input.GetTouch( 1 ).position };

				Vector2 touchVector = localTouchPositions[0] - localTouchPositions[1];
				float touchDistance = touchVector.magnitude;
				// y is the negated average vertical motion of the two fingers: both moving up 20
				// pixels gives y = -20, lowering tilt by 20 × TILT_RATIO degrees, no lower than
				// MIN_TILT.
				float y = (( localTouchPositions[0].y - _oldTouchPositions[0].Value.y ) + ( localTouchPositions[1].y - _oldTouchPositions[1].Value.y )) / -2;

				if ( y > 0 ) {
					_temp = _tiltTransform.localRotation.eulerAngles;
					_tiltTransform.localRotation = Quaternion.Euler( Mathf.Min( _temp.x + y * TILT_RATIO, MAX_TILT ), _temp.y, _temp.z );
				} else {
					_temp = _tiltTransform.localRotation.eulerAngles;
					_tiltTransform.localRotation = Quaternion.Euler( Mathf.Max( _temp.x + y * TILT_RATIO, MIN_TILT ), _temp.y, _temp.z );
				}

				_oldTouchPositions[0] = localTouchPositions[0];
				_oldTouchPositions[1] = localTouchPositions[1];
				_oldTouchVector = touchVector;
				_oldTouchDistance = touchDistance;
			}
		}

		// Stored last so the next frame can tell whether the finger count changed.
		_oldTouchCount = Input.touchCount;

		CheckPosition ();
	}

	void CheckPosition() {
		// Clamps x and z into their bounds; y is kept.
		_transform.position = new Vector3 ( Mathf.Min( Mathf.Max( _transform.position.x, MIN_X ), MAX_X ), _transform.position.y, Mathf.Min( Mathf.Max( _transform.position.z, MIN_Z ), MAX_Z ) );
	}

	bool IsOverUI() {
		
		if (_checkOverUI) {
			// Uses the first touch's fingerId, so the test concerns that touch only.
			if (EventSystem.current.IsPointerOverGameObject (Input.GetTouch (0).fingerId))
				return true;
		}

		return false;
	}

	float GetRatioByHeight() {
		// World units per screen pixel: |z| × 0.75 / pixel height. At zoom 50 on a 1000-pixel-high
		// view, a 100-pixel drag pans 3.75 units.
		return Mathf.Abs( _cameraTransform.localPosition.z ) * RATIO_BY_HEIGHT / _camera.pixelHeight;
	}

	bool CheckLeft( Vector2 vec, Vector2 rhs ) {
		// Sign of the 2D cross product rhs × vec: positive when vec lies counterclockwise from
		// rhs.
		return ( vec.x * -rhs.y + vec.y * rhs.x ) > 0;
	}

	/// <summary>
	/// Writes position x and z, yaw, tilt and the camera's local z as given, keeping world y and
	/// the other angles; nothing is clamped, and zoom is the raw signed local z.
	/// </summary>
	public void Set( float posX, float posZ, float rotY, float tilt, float zoom ) {

		_temp.Set( posX, _transform.position.y, posZ );
		_transform.position = _temp;

		_temp = _transform.rotation.eulerAngles;
		_transform.rotation = Quaternion.Euler( _temp.x, rotY, _temp.z );

		_temp = _tiltTransform.localRotation.eulerAngles;
		_tiltTransform.localRotation = Quaternion.Euler( tilt, _temp.y, _temp.z );

		_temp = _cameraTransform.localPosition;
		_temp.z = zoom;
		_cameraTransform.localPosition = _temp;
	}
}
