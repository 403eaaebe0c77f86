/*
 * Shows a game unit in the scene and receives its IUnitView callbacks, mapping integer positions
 * and rotations onto the transform. On init it makes the unit clickable for SelectionManager:
 * units of an INPUT side get a layer-9 box collider and a hidden selection mark, and units of an
 * INPUT_AI side get a layer-10 collider so they can be attacked. On death these are removed, and
 * on destroy the GameObject is handed to MyPool.Destroy. Selection and orders from
 * SelectionManager reach the game unit through Select, SetMoveTarget and SetAttackTarget.
 */
using System.Collections.Generic;
using UnityEngine;
using game;
using d2;

public class UnitController : MonoBehaviour, IUnitView {
	/// <summary>
	/// Roots whose child renderers SetAllRenderers gathers for Show and Hide.
	/// </summary>
	public GameObject[] _objs;
	public string _ragdoll;
	public int _id;

	protected BaseUnit _unit;

	protected Vector3 _newPos;

	protected List<Renderer> _renderers;

	protected BoxCollider _boxCollider;
	protected GameObject _selMark;
	protected SpriteRenderer _selRenderer;
	
	/// <summary>
	/// _unit must be set before AddControlled, which reads its side and uid.
	/// </summary>
	public virtual void OnInit( BaseUnit unit, d2.Vector pos, int rotation, int altitude ) {
		_unit = unit;
		_id = _unit.Id;

		// Show leaves renderers untouched while _renderers is null or empty.
		Show();
		SetPosition( pos );
		SetRotation( rotation );
		AddControlled();
	}
	
	public virtual void OnMove( d2.Vector pos, int altitude ) {
		SetPosition( pos );
	}
	
	public virtual void OnStop( d2.Vector pos ) {
		SetPosition( pos );
	}
	
	public virtual void OnRotate( int rotation, int turretRotation ) {
		SetRotation( rotation );
	}

	public virtual void OnAttack( int rotation, int turretRotation, int fireAngle, int fireCount ) {
		SetRotation( rotation );
	}

	/// <summary>
	/// Clearing the layer and collider here keeps a dying unit from being hit by selection
	/// raycasts.
	/// </summary>
	public virtual void OnDie( ATTACK_TYPE attackType ) {
		RemoveControlled();
	}

	public virtual void OnDestroyUnit() {
		Release();
	}

	public virtual void OnExplode( BaseUnit target, d2.Vector hitPos, int hitHeight ) { }

	public virtual void OnHit( int hp, int curHp, int damage, bool critical ) {
		if( critical ) {
			ShowCritical();
		}
	}

	public virtual void OnSetState( BaseUnit.STATE state ) { }



	/// <summary>
	/// Units stand on the ground at height 0, while the overload below lifts them to the given
	/// altitude; the vector's _y becomes world z.
	/// </summary>
	protected void SetPosition( d2.Vector pos ) {
		_newPos.Set( Util.ToFloat( pos._x ), 0f, Util.ToFloat( pos._y ) );
		transform.position = _newPos;
	}

	protected void SetPosition( d2.Vector pos, int altitude ) {
		_newPos.Set( Util.ToFloat( pos._x ), Util.ToFloat( altitude ), Util.ToFloat( pos._y ) );
		transform.position = _newPos;
	}

	protected void SetRotation( int rotation ) {
		transform.rotation = Util.ToQuaternion( rotation );
	}

	protected void Show() {
		if( _renderers == null || _renderers.Count == 0 ) {
			return;
		}
		for( int i = 0; i < _renderers.Count; i++ ) {
			_renderers[i].enabled = true;
		}
	}

	protected void Hide() {
		if( _renderers == null || _renderers.Count == 0 ) {
			return;
		}
		for( int i = 0; i < _renderers.Count; i++ ) {
			_renderers[i].enabled = false;
		}
	}

	/// <summary>
	/// Rebuilds _renderers from every Renderer under each object in _objs; with no objects, the old
	/// list is kept.
	/// </summary>
	protected void SetAllRenderers() {
		if( _objs == null || _objs.Length == 0 ) {
			return;
		}
		
		_renderers = new List<Renderer>();
		
		for( int i = 0; i < _objs.Length; i++ ) {
			Component[] rds = _objs[i].GetComponentsInChildren<Renderer>();
			foreach( Component a in rds ) {
				_renderers.Add( a as Renderer );
			}
		}
	}

	protected AudioSource CreateAudioSource() {
		AudioSource audioSource = gameObject.AddComponent<AudioSource>();
		audioSource.playOnAwake = false;
		return audioSource;
	}

	protected void ShowCritical() { }

	/// <summary>
	/// Side modes other than INPUT_AI and INPUT, and unit types other than H, L and M, get no
	/// collider and so cannot be clicked.
	/// </summary>
	protected void AddControlled() {
		_boxCollider = null;
		_selMark = null;
		if( MatchInfo.Info( _unit.Side )._playerMode == PLAYER_MODE.INPUT_AI ) {
			Props props = Stat.Get( _unit.Uid );
			if( props._type == UNIT_TYPE.H ) {
				AddEnemyCollider( VIEW_CONSTANT.H_COL_CENTER, VIEW_CONSTANT.H_COL_SIZE );
			} else if( props._type == UNIT_TYPE.L ) {
				AddEnemyCollider( VIEW_CONSTANT.L_COL_CENTER, VIEW_CONSTANT.L_COL_SIZE );
			} else if( props._type == UNIT_TYPE.M ) {
				AddEnemyCollider( VIEW_CONSTANT.M_COL_CENTER, VIEW_CONSTANT.M_COL_SIZE );
			}
			
		} else if( MatchInfo.Info( _unit.Side )._playerMode == PLAYER_MODE.INPUT ) {
			Props props = Stat.Get( _unit.Uid );
			if( props._type == UNIT_TYPE.H ) {
				AddColliderAndSelMark( VIEW_CONSTANT.H_COL_CENTER, VIEW_CONSTANT.H_COL_SIZE, Str.SelectionMark01 );
			} else if( props._type == UNIT_TYPE.L ) {
				AddColliderAndSelMark( VIEW_CONSTANT.L_COL_CENTER, VIEW_CONSTANT.L_COL_SIZE, Str.SelectionMark02 );
			} else if( props._type == UNIT_TYPE.M ) {
				AddColliderAndSelMark( VIEW_CONSTANT.M_COL_CENTER, VIEW_CONSTANT.M_COL_SIZE, Str.SelectionMark02 );
			}
			
		}
	}
	
	protected void AddColliderAndSelMark( Vector3 boxColliderCenter, Vector3 boxColliderSize, string selectionMark ) {
		gameObject.layer = 9;
		_boxCollider = gameObject.AddComponent<BoxCollider>();
		_boxCollider.center = boxColliderCenter;
		_boxCollider.size = boxColliderSize;

		// The mark sits just above the ground, is turned flat by a 90-degree x rotation, and stays
		// hidden until Select.
		_selMark = MyPool.Instantiate( Res.GetPrefab( selectionMark ) );
		_selMark.transform.parent = transform;
		_selMark.transform.localPosition = new Vector3( 0f, 0.01f, 0f );
		_selMark.transform.rotation = Quaternion.Euler( 90f, 0f, 0f );
		_selRenderer = _selMark.GetComponent<SpriteRenderer>();
		_selRenderer.enabled = false;
	}

	/// <summary>
	/// Mirrors AddControlled by side mode: layer 0 takes the object out of the raycast mask, and
	/// the mark goes back through MyPool.Destroy.
	/// </summary>
	protected void RemoveControlled() {
		if( MatchInfo.Info( _unit.Side )._playerMode == PLAYER_MODE.INPUT_AI ) {
			gameObject.layer = 0;
			if( _boxCollider != null ) {
				Destroy( _boxCollider );
				_boxCollider = null;
			}

		} else if( MatchInfo.Info( _unit.Side )._playerMode == PLAYER_MODE.INPUT ) {
			gameObject.layer = 0;
			if( _boxCollider != null ) {
				Destroy( _boxCollider );
				_boxCollider = null;
			}
			if( _selMark != null ) {
				MyPool.Destroy( _selMark );
				_selMark = null;
				_selRenderer = null;
			}
		}
	}

	protected void AddEnemyCollider( Vector3 boxColliderCenter, Vector3 boxColliderSize ) {
		gameObject.layer = 10;
		_boxCollider = gameObject.AddComponent<BoxCollider>();
		_boxCollider.center = boxColliderCenter;
		_boxCollider.size = boxColliderSize;
	}

	/// <summary>
	/// Only units given a mark, those of an INPUT side, show any change.
	/// </summary>
	public void Select() {
		if( _selMark != null ) {
			_selRenderer.enabled = true;
		}
	}

	public void Unselect() {
		if( _selMark != null ) {
			_selRenderer.enabled = false;
		}
	}

	public SIDE Side {
		get { return _unit.Side; }
	}

	public int Id {
		get { return _unit.Id; }
	}

	public d2.Vector Pos {
		get { return _unit._pos; }
	}

	public BaseUnit BaseUnit {
		get { return _unit; }
	}

	/// <summary>
	/// Besides queuing the move, spawns a destination marker from the pool at the target point.
	/// </summary>
	public void SetMoveTarget( int x100, int y100, bool forceMove ) {
		_unit.EnqueueMoveTarget( x100, y100, forceMove );

		GameObject obj = MyPool.Instantiate( Res.GetPrefab( Str.DestMark ) );
		obj.transform.position = Util.ToVector3( new d2.Vector( x100, y100 ), 1 );
	}

	public void SetAttackTarget( BaseUnit baseUnit ) {
		_unit.EnqueueAttackTarget( baseUnit );
	}

	public void Release() {
		MyPool.Destroy( gameObject );
	}
	
	/// <summary>
	/// Cancels every pending Invoke on this behaviour whenever it is disabled.
	/// </summary>
	protected void OnDisable() {
		CancelInvoke();
	}
}
