/*
 * Runs the custom-battle setup scene. World positions sent to AddUnit place or remove preview
 * units on either half of the map. StartPvE turns those units into MatchInfo data and loads the
 * Game scene. Placed units live in two lists, one per side, and each entry ties a UID and a 2D
 * position to its spawned object. Every change to the lists ends with UpdateMoney, which
 * recomputes each side's coin total and pushes it to CustomUI.
 */
using System.Collections.Generic;
using System;

using UnityEngine;
using UnityEngine.SceneManagement;

using game;

using Debug = UnityEngine.Debug;


public class CustomManager : SceneSingleton<CustomManager>
{
	const int MIN_Z = -40;
	const int MAX_Z =  40;
	const int MIN_X = -26;
	const int MAX_X =  26;

	List<UnitInfoObj> _downUnitInfoObj = new List<UnitInfoObj>();
	List<UnitInfoObj> _upUnitInfoObj = new List<UnitInfoObj>();

	bool _adMovieFlag;

    void Awake()
	{
        Initializer.Awake();
        Initializer.Init();

        // Awake resets shared match and epic state before anything is placed, then picks a random
        // map.
        MatchInfo.ClearAnalyticsData();
        RandomEpic.Clear();

        _adMovieFlag = false;

        _downUnitInfoObj.Clear();
		_upUnitInfoObj.Clear();

		System.Random rand = new System.Random();
		// Next excludes its upper bound, so the map index runs from 0 to MaxSize - 1.
		SceneSingleton<MapLoader>.Instance.Init( rand.Next(SceneSingleton<MapLoader>.Instance.MaxSize) );

        d2.Grid.Create( -2600, -4000 );  // UI 배치에 필요한 그리드
	}

	void Start()
	{
        Util.DrawDownGrid( 2, 2 );
		Util.DrawUpGrid( 2, 2 );
    }

    public void AddUnit( Vector3 pos )
	{
		UID selectedUID = SceneSingleton<CustomUI>.Instance.Selected;

		if( selectedUID == UID.None )
		{
			return;
		}

		// 맵 바깥?
		if( pos.x < MIN_X || pos.x > MAX_X || pos.z < MIN_Z || pos.z > MAX_Z )
		{
			return;
		}
		

		List<UnitInfoObj> unitInfoObj = null;
		SIDE side = game.SIDE.NONE;

		// z = 0 passes this first test, so the centre line belongs to the down side; for example z
		// = -12 picks the down list and z = 5 the up list.
		if( pos.z >= MIN_Z && pos.z <= 0 )
		{
			unitInfoObj = _downUnitInfoObj;
			side = SIDE.DOWN;
		}
		else if( pos.z >= 0 && pos.z <= MAX_Z  )
		{
			unitInfoObj = _upUnitInfoObj;
			side = SIDE.UP;
		}

		// Tapping inside an existing unit's rect removes that unit instead of placing another, so
		// a tap toggles a spot; only the first match is removed.
		for( int i=0; i<unitInfoObj.Count; i++ )
		{
			if( unitInfoObj[i].CheckInRect( pos ) == true )
			{
				UnityEngine.Object.Destroy(unitInfoObj[i].obj );
				unitInfoObj.RemoveAt( i );

				UpdateMoney();
				return;
			}
		}

        GameObject prefab = Res.GetPrefab( selectedUID );
        GameObject obj = UnityEngine.Object.Instantiate( prefab, pos, Util.ToQuaternion(BaseUnit.GetRotationBySide( side )) );
        // The controller is disabled so the preview unit stays still, and layer 9 is one of the
        // layers UnitAdder's raycast hits, so a later tap can land on this unit.
        obj.GetComponent<UnitController>().enabled = false;
        obj.layer = 9;
        Util.AddCollider(obj, selectedUID);

        unitInfoObj.Add( new UnitInfoObj( selectedUID, Util.ToD2Vector( pos ), obj ) );

		UpdateMoney();
    }

    

    /// <summary>
    /// 조합 리셋
    /// </summary>
    public void ClearAll()
	{
		for( int i=0; i<_downUnitInfoObj.Count; i++ )
		{
			UnityEngine.Object.Destroy(_downUnitInfoObj[i].obj);
		}
		_downUnitInfoObj.Clear();

		for( int i=0; i<_upUnitInfoObj.Count; i++ )
		{
			UnityEngine.Object.Destroy(_upUnitInfoObj[i].obj);
		}
		_upUnitInfoObj.Clear();

		UpdateMoney();
	}

	public void ClearDown()
	{
		for( int i=0; i<_downUnitInfoObj.Count; i++ )
		{
			UnityEngine.Object.Destroy(_downUnitInfoObj[i].obj);
		}
		_downUnitInfoObj.Clear();

		UpdateMoney();
	}
	
	public void ClearUp()
	{
		for( int i=0; i<_upUnitInfoObj.Count; i++ )
		{
			UnityEngine.Object.Destroy(_upUnitInfoObj[i].obj);
		}
		_upUnitInfoObj.Clear();

		UpdateMoney();
	}



	public int GetUnitCount( SIDE side )
	{
		return side == SIDE.DOWN ? _downUnitInfoObj.Count : _upUnitInfoObj.Count;
	}

	/// <summary>
	/// 조합 실행
	/// </summary>
	/// <param name="upMoney"></param>
	/// <param name="downMoney"></param>
	public void StartPvE( int upMoney, int downMoney )
	{
		// Up-side positions come back negated from GetUnitInfos, while down-side positions are
		// passed on as stored.
		List<UnitInfo> downUnitInfo = GetUnitInfos( _downUnitInfoObj, game.SIDE.DOWN );
		List<UnitInfo> upUnitInfo = GetUnitInfos( _upUnitInfoObj, game.SIDE.UP );

        // Both sides are set up as AI players with NATION.NONE, and the money limits chosen in the
        // UI are stored afterwards.
        MatchInfo.Down.Init( PLAYER_MODE.AI, 0, "name1", 10, NATION.NONE, downUnitInfo );
        MatchInfo.Up.Init( PLAYER_MODE.AI, 1, "name2", 10, NATION.NONE, upUnitInfo );
        MatchInfo.Setting( GAME_MODE.CUSTOM, SIDE.DOWN );
        MatchInfo.UpMoney = upMoney;
        MatchInfo.DownMoney = downMoney;

		AnalyticsCustomEvent.CustomStart( MatchInfo.Down._nation.ToString(), downMoney, MatchInfo.Up._nation.ToString(), upMoney, SceneSingleton<CustomManager>.Instance.AdMovie );

		// 끄기전에 로드하게 됨.
		SceneManager.LoadScene( "Game" );
	}

	void UpdateMoney()
	{
		int money = 0;
		for( int i=0; i<_downUnitInfoObj.Count; i++ )
		{
			// Each side's total is the sum of its units' _coin stat, and every copy of a unit
			// counts.
			money += game.Stat.Get( _downUnitInfoObj[i].uid )._coin;
		}
		SceneSingleton<CustomUI>.Instance.UpdateMoney( SIDE.DOWN, money );

		money = 0;
		for( int i=0; i<_upUnitInfoObj.Count; i++ )
		{
			money += game.Stat.Get( _upUnitInfoObj[i].uid )._coin;
		}
		SceneSingleton<CustomUI>.Instance.UpdateMoney( SIDE.UP, money );
	}

	List<UnitInfo> GetUnitInfos( List<UnitInfoObj> unitInfoObj, SIDE side )
	{
		List<UnitInfo> unitInfo = new List<UnitInfo>();
		d2.Vector pos = new d2.Vector();

		for( int i = 0; i < unitInfoObj.Count; i++ )
		{
			if( side == game.SIDE.DOWN )
			{
				pos.Set( unitInfoObj[i].pos._x, unitInfoObj[i].pos._y );
			}
			else
			{
				// Example: an up-side unit stored at (3, 20) is passed on as (-3, -20).
				pos.Set( -unitInfoObj[i].pos._x, -unitInfoObj[i].pos._y );
			}

			unitInfo.Add( new UnitInfo( unitInfoObj[i].uid, pos ) );
		}

		return unitInfo;
	}

  // 광고 테스트여부
  public bool AdMovie
  {
    get
    {
      return _adMovieFlag;
    }
    set
    {
      // Once set true, the flag ignores every later write until Awake resets it to false.
      if (_adMovieFlag == true) return;
      _adMovieFlag = value;
    }
  }
}
