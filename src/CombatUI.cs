/*
 * Holds the combat screen's HUD. Awake finds each text and image by its child path under this
 * object, then sets the names, flags, zero money and the starting reinforcement display. Update
 * refreshes the match clock every frame. The remaining methods set messages, money, HP bars, the
 * reinforcement timer, next-wave and round text, the selected unit, the unit queue and tap
 * cursors, or load the deck or home scene.
 */
using UnityEngine;
using d2;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CombatUI : SceneSingleton<CombatUI>
{
    game.UID _selected;
    int _curMoney;

    Text _message;
    public Text _endMessage;

    public GameObject _pfUnitQueueItem;
    public GameObject _pfCursor;

    Text _myName;
    Text _oppName;
    Image _myHp;
    Image _oppHp;
    Image _reinforceCircle;
    Text _reinforceSec;
    Text _nextInfo;
    Text _time;
    Text _myMoney;
    Transform _unitQueue;

    Image _myFlag;
    Image _oppFlag;

    Text _roundInfo;

    void Awake()
    {
        _message = transform.Find("Message").gameObject.GetComponent<Text>();
        _myName = transform.Find("MyInfo/Name").GetComponent<Text>();
        _oppName = transform.Find("OppInfo/Name").GetComponent<Text>();
        _myHp = transform.Find("MyInfo/HP").GetComponent<Image>();
        _oppHp = transform.Find("OppInfo/HP").GetComponent<Image>();
        _reinforceCircle = transform.Find("TopInfo/Circle").GetComponent<Image>();
        _reinforceSec = transform.Find("TopInfo/Sec").GetComponent<Text>();
        _time = transform.Find("TopInfo/Time").GetComponent<Text>();
        _nextInfo = transform.Find("TopInfo/NextInfo").GetComponent<Text>();
        _myMoney = transform.Find("Bottom/Coin/CoinText").GetComponent<Text>();
        _unitQueue = transform.Find("Bottom/UnitQueue");
        _myFlag = transform.Find("MyInfo/Image").GetComponent<Image>();
        _oppFlag = transform.Find("OppInfo/Image").GetComponent<Image>();
        _roundInfo = transform.Find("Bottom/RoundInfo").GetComponent<Text>();

        _myName.text = "Player";
        // Both names are fixed strings; only the flags come from MatchInfo.
        _oppName.text = "Com.";
        _myFlag.sprite = GetFlag(MatchInfo.Me._nation);
        _oppFlag.sprite = GetFlag(MatchInfo.Opponent._nation);
        SetMoney(MatchInfo._mySide, 0);
        // A total of 1 with 0 remaining starts with an empty circle and shows 30.
        SetReinforcement(1, 0);
    }

    Sprite GetFlag(game.NATION nation)
    {
        switch(nation)
        {
            case game.NATION.USA:
                return Res.GetSprite(Str.USFlagImage);
            case game.NATION.GER:
                return Res.GetSprite(Str.GermanFlagImage);
            case game.NATION.SOV:
                return Res.GetSprite(Str.SovietFlagImage);
            // Nations other than USA, GER and SOV get a null sprite.
            default:
                return null;
        }
    }

    void Update()
    {
        UpdateTime();
    }

    public void ShowMessage(string message)
    {
        _message.text = message;
    }

    public void HideMessage()
    {
        _message.gameObject.SetActive(false);
    }

    public void End(string message)
    {
        _endMessage.text = message;
    }

    public game.UID Selected { get { return _selected; } }

    public void Select(game.UID uid)
    {
        _selected = uid;
    }

    public int CurrentMoney { get { return _curMoney; } }

    public void SetMoney(game.SIDE side, int money)
    {
        // Money for any other side is ignored, so CurrentMoney always holds the local player's
        // coins. "#,##0" shows 12345 as 12,345, using the current culture's separator.
        if (side == MatchInfo._mySide)
        {
            _curMoney = money;
            _myMoney.text = _curMoney.ToString("#,##0");
        }
    }

    public void SetReinforcement(int totalFrame, int remainFrame)
    {
        // The fill is a float ratio, for example 450 of 900 frames gives 0.5. The seconds text
        // uses integer division, so when remainFrame equals 10 × FPS it shows 20.
        _reinforceCircle.fillAmount = (float)remainFrame / totalFrame;
        _reinforceSec.text = System.Convert.ToString(30 - (remainFrame / game.CONSTANT.FPS));
    }

    public void UpdateTime()
    {
        // Minutes are not wrapped at 60. For example, 3725 seconds displays as 62:05.
        int totalSec = game.GameLogic.Frame / game.CONSTANT.FPS;
        int min = totalSec / 60;
        int sec = totalSec % 60;
        _time.text = min.ToString() + ":" + sec.ToString("00");
    }

    public void SetHP(game.SIDE side, int totalHP, int hp)
    {
        // Each bar's fill is the remaining HP fraction, for example 300 of 1200 gives 0.25.
        if (side == MatchInfo._mySide)
            _myHp.fillAmount = (float)hp / totalHP;
        else
            _oppHp.fillAmount = (float)hp / totalHP;
    }

    public void SetNextInfo(string message)
    {
        _nextInfo.text = message;
    }

    public void SetRoundInfo(string message)
    {
        _roundInfo.text = message;
    }

    public void BackToCombatDeck()
    {
        SceneManager.LoadScene("CombatDeck");
    }

    public void BackToHome()
    {
        SceneManager.LoadScene("Home");
    }

    public void EnqueueUnit(game.UID uid)
    {
        // Instantiating with the queue as parent appends the new item as the last child.
        GameObject obj = Instantiate<GameObject>(_pfUnitQueueItem, _unitQueue);
        obj.GetComponent<UnitQueueItem>().Set(uid);
    }

    public void DequeueUnit(game.UID uid)
    {
        // The uid is not used: the first child is always removed, so items leave in the order they
        // were added. DestroyImmediate removes it at once, so the next GetChild(0) already sees
        // the following item.
        DestroyImmediate(_unitQueue.GetChild(0).gameObject);
    }

    public void ShowCursor(Vector2 pos)
    {
        // The cursor comes from the pool, is parented under this HUD, and is placed by world
        // position.
        GameObject obj = MyPool.Instantiate(_pfCursor);
        obj.transform.SetParent(transform);
        obj.transform.position = pos;
    }
}
