/*
 * Keeps the current match's setup in static state: two PlayerInfo slots indexed by side, the game
 * mode, which side is local, the match id and the game server address. UnitInfo and PlayerInfo are
 * plain data holders that callers fill in. RandomEpic picks one valid tier-E unit as the one-time
 * epic, preferring units the player has never bought, and fills the popup that shows it.
 */
using System.Collections.Generic;
using d2;
using game;
using UnityEngine;

public class UnitInfo
{
    public UID uid;
    public Vector pos;

    public UnitInfo(UID uid, Vector pos)
    {
        this.uid = uid;
        // Stores a separate Vector built from pos, not the caller's instance.
        this.pos = new Vector(pos);
    }
}

public class PlayerInfo
{
    public const long AI_DB_ID = -1;
    public const int DUMMY_ELO = 1000;

    public PLAYER_MODE _playerMode;
    public long _dbid;
    public string _name;
    public int _elo;
    public NATION _nation;
    public int _unitCount;
    public List<UnitInfo> _unitInfos;

    /// <summary>
    /// Init leaves _unitCount untouched and keeps a reference to the caller's list.
    /// </summary>
    public void Init(PLAYER_MODE playerMode, long dbid, string name, int elo, NATION nation, List<UnitInfo> unitInfos)
    {
        _playerMode = playerMode;
        _dbid = dbid;
        _name = name;
        _elo = elo;
        _nation = nation;
        _unitInfos = unitInfos;
    }
}

public static class RandomEpic
{
    public static UID _epic1;

    public static void Clear() { _epic1 = UID.None; }

    static List<UID> _uidList = new List<UID>();

    static List<UID> _uidListAll = new List<UID>();

    public static void SetRandom()
    {
        _uidList.Clear();
        _uidListAll.Clear();
        foreach (UID uid in System.Enum.GetValues(typeof(UID)))
        {
            // Check filters out placeholder, projectile, HQ and grenade ids before the tier
            // lookup.
            if (uid.Check() == true)
            {
                if (Stat.Get(uid)._tier == TIER.E)
                {
                    //유저가 일회성 에픽 유닛을 한번도 구매하지 않았으면
                    if (GameData.CheckUnitPurchased(uid) == false)
                    {
                        _uidList.Add(uid);
                    }
                    _uidListAll.Add(uid);
                }
            }
        }

        // When every tier-E unit has already been bought, the pick falls back to all tier-E units,
        // so an epic is still chosen.
        if (_uidList.Count == 0)
        {
            _epic1 = _uidListAll[Util.SysRandNext(0, _uidListAll.Count)];
            Debug.Log(">>>>> 1:" + _epic1);
        }
        else
        {
            _epic1 = _uidList[Util.SysRandNext(0, _uidList.Count)];
            Debug.Log(">>>>> 2:" + _epic1);
        }
    }

    public static bool Check(UID uid) { return _epic1 == uid; }

    public static void SetOneTimeEpicToastPopup(GameObject popup, UID epic)
    {
        popup.transform.Find("Unit/Icon").GetComponent<UnityEngine.UI.Image>().sprite = Res.GetSprite(epic);

        NATION nation = game.Util.GetNation(epic);
        string flagImg = string.Empty;
        // Nations other than these three leave flagImg empty.
        if(nation == NATION.USA)
        {
            flagImg = Str.USFlagImage;
        }
        else if(nation == NATION.GER)
        {
            flagImg = Str.GermanFlagImage;
        }
        else if(nation == NATION.SOV)
        {
            flagImg = Str.SovietFlagImage;
        }
        popup.transform.Find("Unit/Flag").GetComponent<UnityEngine.UI.Image>().sprite = Res.GetSprite(flagImg);

        popup.GetComponent<PopupMessage>().Set("One-Time Epic");
    }
}

public static class MatchInfo
{
    static PlayerInfo[] _infos = new PlayerInfo[] { new PlayerInfo(), new PlayerInfo() };
    public static GAME_MODE _gameMode;
    public static SIDE _mySide;
    public static SIDE _oppSide;

    public static int _matchid;

    public static string _gameIp;
    public static int _gamePort;

    public static int _mapNo;

    public static bool AdMovie;
    public static int UpMoney;
    public static int DownMoney;

    public static void ClearAnalyticsData()
    {
        AdMovie = false;
        UpMoney = 0;
        DownMoney = 0;
    }

    /// <summary>
    /// Indexing by (int)side requires DOWN and UP to map to 0 and 1, the two array slots.
    /// </summary>
    public static PlayerInfo Info(SIDE side) { return _infos[(int)side]; }
    public static PlayerInfo Me { get { return _infos[(int)_mySide]; } }
    public static PlayerInfo Opponent { get { return _infos[(int)_oppSide]; } }

    public static PlayerInfo Down { get { return _infos[(int)SIDE.DOWN]; } }
    public static PlayerInfo Up { get { return _infos[(int)SIDE.UP]; } }

    /// <summary>
    /// System.Random.Next(1, int.MaxValue) excludes the upper bound, so generated match ids range
    /// from 1 to int.MaxValue - 1.
    /// </summary>
    public static void Setting(GAME_MODE gameMode, SIDE mySide) { Setting(gameMode, mySide, _rand.Next(1, int.MaxValue)); }

    public static void Setting(GAME_MODE gameMode, SIDE mySide, int matchid)
    {
        _gameMode = gameMode;
        _mySide = mySide;
        // The opponent is UP when mySide is DOWN and DOWN otherwise, so Me and Opponent read
        // different slots.
        _oppSide = _mySide == SIDE.DOWN ? SIDE.UP : SIDE.DOWN;
        _matchid = matchid;
    }

    public static void SettingPVP(GAME_MODE gameMode, SIDE mySide, int matchid, string gameIp, int gamePort)
    {
        // SettingPVP reuses Setting and only adds the server address.
        Setting(gameMode, mySide, matchid);

        _gameIp = gameIp;
        _gamePort = gamePort;
    }

    static System.Random _rand = new System.Random();
}
