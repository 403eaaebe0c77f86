/*
 * Turns screen positions from taps and drags into selection and orders for the locally controlled
 * side. Each entry point raycasts from the main camera: a layer-8 hit moves the selection, a
 * layer-9 hit replaces it with the tapped unit, a layer-10 hit orders an attack, and a drag
 * selects whatever GameLogic finds inside the box. Init must run first, and hit positions pass
 * between methods through static fields.
 */
using System.Collections.Generic;
using UnityEngine;

public static class SelectionManager {
	private static Camera _camera;
	private static game.SIDE _inputSide;
	private static GameObject _attackMark;

	private static Vector3 _worldPos = new Vector3();
	private static Vector3 _worldPos2 = new Vector3();
	private static d2.Vector _min = new d2.Vector();
	private static d2.Vector _max = new d2.Vector();
	private static d2.Vector _center = new d2.Vector();
	private static d2.Vector _dest = new d2.Vector();
	/// <summary>
	/// _selList and _idList are parallel, with index i of each naming the same unit, so every add
	/// and clear must touch both.
	/// </summary>
	private static List<UnitController> _selList = new List<UnitController>();
	private static List<int> _idList = new List<int>();
	private static List<game.BaseUnit> _units = new List<game.BaseUnit>();

	/// <summary>
	/// Bits 8, 9 and 10 are set, so raycasts can hit only objects on those three layers.
	/// </summary>
	private const int ALL_LAYER_MASK = 0b11100000000;

	public static void Init() {
		_attackMark = GameObject.Find( "/Canvas" ).transform.Find( "AttackMark" ).gameObject;
		_camera = Camera.main;

		// UP is checked first, so when both sides are in INPUT mode the UP side is the one
		// controlled here.
		if( MatchInfo.Up._playerMode == PLAYER_MODE.INPUT ) {
			_inputSide = game.SIDE.UP;
		} else if( MatchInfo.Down._playerMode == PLAYER_MODE.INPUT ) {
			_inputSide = game.SIDE.DOWN;
		} else {
			_inputSide = game.SIDE.NONE;
		}

		_selList.Clear();
		_idList.Clear();
	}

	public static void Click( Vector2 pos ) {
		// This writes _worldPos, which GroupMove then reads as the destination, so this call must
		// come first.
		if( GetMousePosition( pos, out _worldPos, out GameObject obj ) ) {
			if( obj.layer == 8 ) {
				GroupMove( false );

			} else if( obj.layer == 9 ) {
				// The old selection is cleared even when the tapped unit belongs to the other
				// side, so such a tap leaves nothing selected.
				for( int i = 0; i < _selList.Count; i++ ) {
					_selList[i].Unselect();
				}
				_selList.Clear();
				_idList.Clear();

				UnitController s = obj.GetComponent<UnitController>();
				if( s.Side == _inputSide ) {
					s.Select();
					_selList.Add( s );
					_idList.Add( s.Id );
				}

			} else if( obj.layer == 10 ) {
				_attackMark.SetActive( true );
				_attackMark.transform.position = pos;
				AttackTarget( obj );
			}
		}

	}

	/// <summary>
	/// Same as Click, except that a ground hit issues the move with forceMove set.
	/// </summary>
	public static void DoubleClick( Vector2 pos ) {
		if( GetMousePosition( pos, out _worldPos, out GameObject obj ) ) {
			if( obj.layer == 8 ) {
				GroupMove( true );

			} else if( obj.layer == 9 ) {
				for( int i = 0; i < _selList.Count; i++ ) {
					_selList[i].Unselect();
				}
				_selList.Clear();
				_idList.Clear();

				UnitController s = obj.GetComponent<UnitController>();
				if( s.Side == _inputSide ) {
					s.Select();
					_selList.Add( s );
					_idList.Add( s.Id );
				}
				
			} else if( obj.layer == 10 ) {
				_attackMark.SetActive( true );
				_attackMark.transform.position = pos;
				AttackTarget( obj );
			}
		}
	}

	public static void GroupSelect( Vector2 pos1, Vector2 pos2 ) {
		if( !GetWorldPosition( pos1, out _worldPos ) ) {
			Debug.LogError( "GetWorldPosition failed" );
			return;
		}
		if( !GetWorldPosition( pos2, out _worldPos2 ) ) {
			Debug.LogError( "GetWorldPosition failed" );
			return;
		}
		// Corners are sorted per axis so the box is valid whichever way the drag went; world z
		// becomes the vector's _y.
		if( _worldPos.x > _worldPos2.x ) {
			_min._x = Util.ToInt100( _worldPos2.x );
			_max._x = Util.ToInt100( _worldPos.x );
		} else {
			_min._x = Util.ToInt100( _worldPos.x );
			_max._x = Util.ToInt100( _worldPos2.x );
		}
		if( _worldPos.z > _worldPos2.z ) {
			_min._y = Util.ToInt100( _worldPos2.z );
			_max._y = Util.ToInt100( _worldPos.z );
		} else {
			_min._y = Util.ToInt100( _worldPos.z );
			_max._y = Util.ToInt100( _worldPos2.z );
		}

		for( int i = 0; i < _selList.Count; i++ ) {
			_selList[i].Unselect();
		}
		_selList.Clear();
		_idList.Clear();

		// Only units of _inputSide are requested, and each unit's View is cast to UnitController.
		game.GameLogic.GetUnitsInArea( _inputSide, _min, _max, _units );
		for( int i = 0; i < _units.Count; i++ ) {
			UnitController s = (UnitController)_units[i].View;
			s.Select();
			_selList.Add( s );
			_idList.Add( s.Id );
		}
	}

	private static bool GetMousePosition( Vector3 input, out Vector3 pos, out GameObject obj ) {
		Ray castPoint = _camera.ScreenPointToRay( input );
		if( !Physics.Raycast( castPoint, out RaycastHit hit, float.PositiveInfinity, ALL_LAYER_MASK ) ) {
			obj = null;
			pos = Vector3.zero;
			return false;
		}
		obj = hit.collider.gameObject;
		pos = hit.point;
		pos.y = 0f;
		return true;
	}

	private static bool GetWorldPosition( Vector3 input, out Vector3 pos ) {
		Ray castPoint = _camera.ScreenPointToRay( input );
		// Mask 256 is layer 8 alone, so box corners ignore units and land only on layer-8
		// surfaces.
		if( !Physics.Raycast( castPoint, out RaycastHit hit, float.PositiveInfinity, 256 ) ) {
			pos = Vector3.zero;
			return false;
		}
		pos = hit.point;
		pos.y = 0f;
		return true;
	}

	/// <summary>
	/// Moves the selection as a formation, each unit keeping its offset from the centre of the
	/// group's bounding box. For example, units at (100,0) and (300,200) give centre (200,100), and
	/// a destination of (1000,1000) sends them to (900,900) and (1100,1100). Units whose id fails
	/// d2.Physics.Exist are skipped in both loops.
	/// </summary>
	private static void GroupMove( bool forceMove ) {
		_min.Set( int.MaxValue, int.MaxValue );
		_max.Set( int.MinValue, int.MinValue );

		for( int i = 0; i < _selList.Count; i++ ) {
			if( !d2.Physics.Exist( _idList[i] ) ) {
				continue;
			}
			UnitController s = _selList[i];
			_min._x = System.Math.Min( _min._x, s.Pos._x );
			_min._y = System.Math.Min( _min._y, s.Pos._y );
			_max._x = System.Math.Max( _max._x, s.Pos._x );
			_max._y = System.Math.Max( _max._y, s.Pos._y );
		}
		// With no existing unit, min and max keep their extreme starting values, but nothing moves
		// because the next loop skips the same units.
		_center.Set( ( _min._x + _max._x ) / 2, ( _min._y + _max._y ) / 2 );

		_dest = Util.ToD2Vector( _worldPos );

		for( int i = 0; i < _selList.Count; i++ ) {
			if( !d2.Physics.Exist( _idList[i] ) ) {
				continue;
			}

			UnitController s = _selList[i];
			int offsetX = s.Pos._x - _center._x;
			int offsetY = s.Pos._y - _center._y;
			s.SetMoveTarget( _dest._x + offsetX, _dest._y + offsetY, forceMove );
		}
	}

	private static void AttackTarget( GameObject target ) {
		game.BaseUnit enemyUnit = target.GetComponent<UnitController>().BaseUnit;
		for( int i = 0; i < _selList.Count; i++ ) {
			_selList[i].SetAttackTarget( enemyUnit );
		}
	}
}
