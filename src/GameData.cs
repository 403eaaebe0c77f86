/*
 * Persists progress, gems, purchased units, chosen nations and per-nation combat decks in
 * PlayerPrefs, each under a fixed key held in the static fields. Most values are single ints.
 * Purchased units are one comma-terminated string of unit numbers, and decks are comma-separated
 * strings rebuilt into the shared CombatDeck list. SetCombatDeckByNation saves whatever CombatDeck
 * currently holds, and GetCombatDeckByNation overwrites it from storage, so both act on the same
 * static list.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Debug = UnityEngine.Debug;
using game;

/// <summary>
/// 전투 덱
/// 보유 유닛
/// 튜토리얼 여부
/// 세팅..
/// </summary>
public static class GameData
{
	static string LastLevel       = "1028457"; // 최대 도달 레벨
	static string CurrentLevel    = "20852511";// 도전 중인 레벨
	static string LevelRating     = "22429717";// 플레이 레이팅
	static string Gem             = "6989320"; // 보유 젬
	static string Unit            = "4900906"; // 보유 유닛
	static string LevelNation     = "22429720";
	static string CustomNation    = "22429721";
	static string CombatDeckNation = "22429722";
	static string CombatDeckUSA    = "22429723";
	static string CombatDeckGER    = "22429724";
	static string CombatDeckSOV    = "22429725";
    public static List<UID> CombatDeck = new List<UID>();

    public static bool EventFlag { get; set; }
    
    /// <summary>
    /// 최대 도달 레벨
    /// </summary>
    /// <returns></returns>
    public static int GetLastLevel()
	{
		return PlayerPrefs.GetInt( LastLevel, 1 );
    }
    // ↓ 최대 레벨 본인 말고는 함부로 건들면 안됨
    public static void SetLastLevel( int level )
	{
		// Levels above 40 are ignored without notice, and the stored value stays as it was.
		if( level > 40 ) return;
		PlayerPrefs.SetInt( LastLevel, level );
    }
    /// <summary>
    /// 현재 ! 도전중인 레벨
    /// </summary>
    /// <param name="level"></param>
    public static void SetCurrentLevel( int level )
    {
        if( level > 40 ) return;
        PlayerPrefs.SetInt( CurrentLevel, level );
    }

    public static int GetCurrentLevel()
    {
        return PlayerPrefs.GetInt( CurrentLevel, 1 );
    }

    /// <summary>
    /// 레벨 전투 국가
    /// </summary>
    /// <returns></returns>
    public static int GetLevelNation()
	{
		return PlayerPrefs.GetInt( LevelNation , 0 );
	}

	public static void SetLevelNation( int nation )
	{
		PlayerPrefs.SetInt( LevelNation, nation );
	}

	public static int GetCustomNation()
	{
		return PlayerPrefs.GetInt( CustomNation, 0 );
	}

	public static void SetCustomNation( int nation )
	{
		PlayerPrefs.SetInt( CustomNation, nation );
	}
    /// <summary>
    /// 레벨별 레이팅
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static int GetRating( int level )
    {
        // The key is the rating key with the level's digits appended, so each level has its own
        // entry.
        return PlayerPrefs.GetInt( LevelRating + level, 0 );
    }

    public static void SetRating( int level, int rating )
    {
        PlayerPrefs.SetInt( LevelRating + level, rating );
    }

    /// <summary>
    /// 현재 보유 젬
    /// </summary>
    /// <returns></returns>
    public static int GetGem()
	{
		return PlayerPrefs.GetInt( Gem, 20 );
    }

    public static string GetGemStr()
    {
        return PlayerPrefs.GetInt( Gem, 0 ).ToString( "#,##0" );
    }

    public static void AddGem( int rhs )
	{
        Debug.Log( ">>>>> rhs:" + rhs );
        // The sum is clamped at zero: with 20 gems, AddGem(-30) stores 0.
        int gem = Math.Max( GetGem() + rhs, 0 );
        Debug.Log( ">>>>> gem:" + gem );

		PlayerPrefs.SetInt( Gem, gem );
    }

    public static bool CheckUnitPurchased(UID uid )
	{
		string str = PlayerPrefs.GetString( Unit, string.Empty );

		// Searches the stored string for the number followed by a comma; for example, after buying
		// 5 and 12 the string is "5,12,".
		return str.IndexOf( Convert.ToString( (int)uid ) + "," ) != -1;
    }

    public static void AddUnitPurchased( UID uid )
	{
		string str = PlayerPrefs.GetString( Unit, string.Empty );
		str = str + Convert.ToString( (int)uid ) + ",";

		PlayerPrefs.SetString( Unit, str );
    }

    /// <summary>
    /// 전투에서 사용할 국가
    /// </summary>
    /// <returns></returns>
    public static NATION GetCombatNation()
	{
		return (NATION)PlayerPrefs.GetInt( CombatDeckNation, 0 );
	}

	public static void SetCombatNation( NATION nation )
	{
		PlayerPrefs.SetInt( CombatDeckNation, (int)nation );
	}

    /// <summary>
    /// 전투 덱 직렬화
    /// </summary>
    /// <returns></returns>
	static string SerializeDeck()
	{
		// Needs at least eight entries; only the first eight are written, separated by a comma and
		// a space.
		return String.Format( "{0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}", 
			(int)CombatDeck[0],
			(int)CombatDeck[1],
			(int)CombatDeck[2],
			(int)CombatDeck[3],
			(int)CombatDeck[4],
			(int)CombatDeck[5],
			(int)CombatDeck[6],
			(int)CombatDeck[7]
		);
    }

    /// <summary>
    /// 전투 덱
    /// </summary>
    /// <param name="nation"></param>
	public static void SetCombatDeckByNation( NATION nation )
	{
		switch( nation )
		{
			case NATION.USA:
				PlayerPrefs.SetString( CombatDeckUSA, SerializeDeck() );
				break;

			case NATION.GER:
				PlayerPrefs.SetString( CombatDeckGER, SerializeDeck() );
				break;

			case NATION.SOV:
				PlayerPrefs.SetString( CombatDeckSOV, SerializeDeck() );
				break;
		}
	}
    /// <summary>
    /// 전투 덱 복구
    /// </summary>
    /// <param name="values"></param>
    static void LoadDeckByNation( string values)
    {
        CombatDeck.Clear();
        // Each piece is parsed by Enum.Parse as a numeric unit value; a deck that was never saved
        // yields one empty piece, which Enum.Parse rejects with an exception.
        string[] words = values.Split( ',' );
        foreach (string word in words)
        {
            CombatDeck.Add( (UID)Enum.Parse(typeof(UID), word) );
        }
    }
    /// <summary>
    /// 전투 덱
    /// </summary>
    /// <param name="nation"></param>
    /// <returns></returns>
    public static List<UID> GetCombatDeckByNation( NATION nation )
    {
  
        // Other nations leave CombatDeck as it was, and the method returns the shared static list
        // itself.
        switch (nation)
        {
            case NATION.USA:
                LoadDeckByNation( PlayerPrefs.GetString( CombatDeckUSA ) );
                break;

            case NATION.GER:
                LoadDeckByNation( PlayerPrefs.GetString( CombatDeckGER ) );
                break;

            case NATION.SOV:
                LoadDeckByNation(PlayerPrefs.GetString( CombatDeckSOV ) );
                break;
        }
        return CombatDeck;
    }
}
