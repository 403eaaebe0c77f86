/*
 * Drives the custom-battle setup screen. It lists a chosen nation's units by tier in seven unit
 * slots and shows each side's spent money. The battle button is enabled only while CustomManager
 * reports at least one unit on both sides. Starting a battle passes both money totals back to
 * CustomManager as integers parsed from the labels that UpdateMoney writes. A rewarded "CustomAd"
 * ad, allowed once per screen load through CustomManager.AdMovie, unlocks a random epic unit; ad
 * results arrive as NotificationCenter messages.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using game;
using System;


public class CustomUI : SceneSingleton<CustomUI>
{
    /// <summary>
    /// Slots are looked up by name as Unit0 to Unit6 under BottomLeft/Bg; ShowUnits hides this many
    /// before refilling them.
    /// </summary>
    const int COUNT_PER_PAGE = 7;

    game.UID _selected;

    game.TIER _tier;    

    Button _battleBtn;
    Image _battleMask;    
    Text _downMoney;
    Text _upMoney;
    public Text AmountGem;
    public GameObject EventAdButton;
    public GameObject OneTimeEpicToastPopup;
    public GameObject _noAdPopup;

    /// <summary>
    /// Unit ids of the current nation in enum order; MakeCardList fills it and ShowUnits filters it
    /// by tier.
    /// </summary>
    List<game.UID> _uidList = new List<game.UID>();    
    

    void Awake()
    {               
        _battleBtn = transform.Find("BottomRight/Battle").gameObject.GetComponent<Button>();
        _battleMask = transform.Find("BottomRight/Battle/Mask").gameObject.GetComponent<Image>();
        _downMoney = transform.Find("Top/DownMoney").gameObject.GetComponent<Text>();
        _upMoney = transform.Find("Top/UpMoney").gameObject.GetComponent<Text>();

        // This observer is added once and never removed in this class, unlike the request observer
        // in ViewAdMovie, which removes itself after its first matching message.
        var nc = SceneSingleton<NotificationCenter>.Instance;
        if (nc != null) {
            nc.AddObserver(On_AdsManager_Ads_WatchFinished, Message.AdsManager_Ads_WatchFinished);
        }
    }

    void Start()
    {
        transform.Find("BottomLeft/FlagControlBg/FlagControl").GetComponent<FlagControl>().Init(GameData.GetCustomNation());
        ShowSoldier();
        
        UpdateMoney(game.SIDE.DOWN, 0);
        UpdateMoney(game.SIDE.UP, 0);

        _battleBtn.interactable = false;

        // Resetting the flag allows one rewarded ad per load of this screen; ViewAdMovie does
        // nothing once it is true.
        SceneSingleton<CustomManager>.Instance.AdMovie = false;
        // The gem count kept by GameData is shown, e.g. 12345 shows as "12,345".
        AmountGem.text = GameData.GetGem().ToString("#,##0");

        EventAdButton.SetActive(GameData.EventFlag);
    }
    
    /// <summary>
    /// The button is changed only when its state disagrees with the unit check, so the mask is
    /// enabled whenever the button is switched off and disabled when it is switched on.
    /// </summary>
    void Update()
    {
        // 배틀 버튼 활성화 조건 게임 상황에 따르도록 변경 (0 vs 0 세팅 제외)        
        if (!CheckUnitCount() && _battleBtn.interactable)
        {
            _battleBtn.interactable = false;
            _battleMask.enabled = true;
        }
        else if (CheckUnitCount() && !_battleBtn.interactable)
        {
            _battleBtn.interactable = true;
            _battleMask.enabled = false;
        }

    }

    /// <summary>
    /// Keeps the enum values whose names begin with the prefix and whose Check() passes; sorting by
    /// underlying enum value fixes the slot order.
    /// </summary>
    void MakeCardList(string nationPrefix)
    {
        _uidList.Clear();
        foreach (UID uid in Enum.GetValues(typeof(game.UID))) {            
            if (uid.ToString().StartsWith(nationPrefix) && uid.Check()) {
                _uidList.Add(uid);
            }
        }
        _uidList.Sort();
    }
   
    /// <summary>
    /// All slots are hidden first, then matching units fill slots from 0 upward, so a tier with
    /// three units shows slots 0 to 2 and leaves 3 to 6 hidden.
    /// </summary>
    void ShowUnits(game.TIER tier)
    {
        _tier = tier;
        for (int i = 0; i < COUNT_PER_PAGE; i++) {
            Show(i, false);
        }
        int pos = 0;
        for (int i = 0; i < _uidList.Count; i++) {
            UID uid = _uidList[i];
            if (game.Stat.Get(uid)._tier != tier) {
                continue;
            }
            Show(pos, true);
            SetUnitButton(pos, uid);
            pos++;
        }
    }

    public void Dropdown_IndexChanged(int index)
    {
        MakeCardList(VIEW_CONSTANT.NATION_PREFIXES[index]);
        GameData.SetCustomNation(index);
        ShowUnits(_tier);
    }
    
    public void ShowSoldier()
    {
        ShowUnits(game.TIER.S);
    }

    public void ShowArmored()
    {
        ShowUnits(game.TIER.V);
    }

    public void ShowEpic()
    {
        ShowUnits(game.TIER.E);
    }

    public void Select(game.UID uid)
    {
        _selected = uid;
    }
    
    // 상단 3개의 버튼
    public void ClearAll()
    {
        SceneSingleton<CustomManager>.Instance.ClearAll();
    }
    public void ClearLeft()
    {
        SceneSingleton<CustomManager>.Instance.ClearDown();
    }

    public void ClearRight()
    {
        SceneSingleton<CustomManager>.Instance.ClearUp();
    }

    public void LoadHome()
    {
        SceneManager.LoadScene("Home");
    }

    /// <summary>
    /// The number is written without separators because StartPvE parses these labels back with
    /// Convert.ToInt32.
    /// </summary>
    public void UpdateMoney(game.SIDE side, int used)
    {
        if (side == SIDE.DOWN) {
            _downMoney.text = used.ToString();
        }
        else if (side == SIDE.UP) {
            _upMoney.text = used.ToString();
        }
    }
    public void StartPvE()
    {
        // 0 vs 0 이면 배틀 불가
        if (!CheckUnitCount()) {
            return;
        }
        // PvE모드로 시작
        SceneSingleton<CustomManager>.Instance.StartPvE(Convert.ToInt32(_upMoney.text), Convert.ToInt32(_downMoney.text));
    }

    public UID Selected 
    {
        get { return _selected; }
    }
     
    void SetUnitButton(int no, UID uid)
    {
        transform.Find("BottomLeft/Bg/Unit" + no + "/Button").gameObject.GetComponent<CustomUnitButton>().Set(uid);
    }

    void Show(int no, bool active)
    {
        transform.Find("BottomLeft/Bg/Unit" + no).gameObject.SetActive(active);
    }   

    bool CheckUnitCount()
    {
        return SceneSingleton<CustomManager>.Instance.GetUnitCount(game.SIDE.DOWN) > 0  && SceneSingleton<CustomManager>.Instance.GetUnitCount(game.SIDE.UP) > 0;
    }

    public void ViewAdMovie()
    {
        if (SceneSingleton<CustomManager>.Instance.AdMovie) {
            return;
        }

        if (AdsManager.Instance.IsReady("CustomAd")) {
            AdsManager.Instance.ShowAds("CustomAd");
        } else {
            // 광고 실패시 광고 로드요청 후 결과 따르도록 처리
            var nc = SceneSingleton<NotificationCenter>.Instance;
            if (nc != null) {
                // This observer removes itself on its first "CustomAd" reply, so each failed
                // attempt registers a fresh one.
                nc.AddObserver(On_AdsManager_Ads_RequestFinished, Message.AdsManager_Ads_RequestFinished);
                AdsManager.Instance.LoadAd("CustomAd");
            } else {
                ShowNoAdsAlertPopup();
            }
        }
    }

    /// <summary>
    /// The epic page is redrawn only when it is the tier on screen, so the new epic appears at
    /// once.
    /// </summary>
    void ViewAdMovieComplete()
    {
        SceneSingleton<CustomManager>.Instance.AdMovie = true;
        EventAdButton.SetActive(false);
        RandomEpic.SetRandom();
        RandomEpic.SetOneTimeEpicToastPopup(OneTimeEpicToastPopup, RandomEpic._epic1);

        if (_tier == TIER.E) {
            ShowUnits(_tier);
        }
    }

    public void ShowNoAdsAlertPopup()
    {
        Debug.LogError("No AD!!");
        _noAdPopup.SetActive(true);
    }

    void On_AdsManager_Ads_WatchFinished(Notification notification)
    {
        // Messages for other zones, or for watches that did not finish, are ignored.
        var result = (EAdsResult)notification.userInfo["result"];
        var zoneId = (string)notification.userInfo["zoneId"];

        if (result == EAdsResult.Finished && zoneId.Equals("CustomAd")) {
            ViewAdMovieComplete();
        }
    }

    void On_AdsManager_Ads_RequestFinished(Notification notification)
    {
        var state = (EAdsReadyState)notification.userInfo["state"];
        var zoneId = (string)notification.userInfo["zoneId"];

        if (zoneId.Equals("CustomAd")) {
            // 광고 processing중 잘못된 타이밍에 notification이 처리되지 않도록 observer 1회 후에 삭제
            SceneSingleton<NotificationCenter>.Instance.RemoveObserver(On_AdsManager_Ads_RequestFinished); 
            // A Ready reply is confirmed again with IsReady before showing the ad; any other state
            // ends here with the observer already removed.
            if (state == EAdsReadyState.NotReady) {
                ShowNoAdsAlertPopup();
            } else if (state == EAdsReadyState.Ready) {
                if (AdsManager.Instance.IsReady("CustomAd")) {
                    AdsManager.Instance.ShowAds("CustomAd");
                } else {
                    ShowNoAdsAlertPopup();
                }
            }
        }
    }
}
