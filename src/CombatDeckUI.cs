/*
 * Drives the deck screen's buttons: going home, starting a PvE battle, and the rewarded-ad flow
 * that grants a one-time epic unit. Starting a battle needs a full deck; it builds MatchInfo for
 * the player and a random AI deck, then loads the combat scene. ViewAdMovie shows "CombatDeckAd"
 * if it is ready. Otherwise it subscribes to RequestFinished, asks AdsManager to load, and later
 * shows the ad or a no-ads popup. The WatchFinished observer added in Awake grants the reward
 * through ViewAdMovieComplete.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class CombatDeckUI : MonoBehaviour {

    CombatDeckManager _deckManager;
    public GameObject EventAdButton;
    public GameObject OneTimeEpicToastPopup;
    public GameObject _noAdPopup;
    private void Awake()
    {
        NotificationCenter notificationCenter = SceneSingleton<NotificationCenter>.Instance;
        if (notificationCenter != null)
        {
            // Added only when a NotificationCenter exists during Awake; without one, watch results
            // never reach this screen.
            notificationCenter.AddObserver(On_AdsManager_Ads_WatchFinished, Message.AdsManager_Ads_WatchFinished);
        }
    }

    void Start()
    {
        _deckManager = GameObject.Find("GameManagers").GetComponent<CombatDeckManager>();
    }

    public void LoadHome(){
		SceneManager.LoadScene ("Home");
	}

	public void LoadCombatMode(){
		// Any empty slot blocks the battle, so all eight entries below are real units.
		if (_deckManager.HasEmpty()) {
			return;
		}
		game.NATION nation = GameData.GetCombatNation ();
		List<UnitInfo> myDeck = new List<UnitInfo> ();
		// The player's units in slot order, each with a default vector.
		myDeck.Add (new UnitInfo (GameData.CombatDeck [0], new d2.Vector ()));
		myDeck.Add (new UnitInfo (GameData.CombatDeck [1], new d2.Vector ()));
		myDeck.Add (new UnitInfo (GameData.CombatDeck [2], new d2.Vector ()));
		myDeck.Add (new UnitInfo (GameData.CombatDeck [3], new d2.Vector ()));
		myDeck.Add (new UnitInfo (GameData.CombatDeck [4], new d2.Vector ()));
		myDeck.Add (new UnitInfo (GameData.CombatDeck [5], new d2.Vector ()));
		myDeck.Add (new UnitInfo (GameData.CombatDeck [6], new d2.Vector ()));
		myDeck.Add (new UnitInfo (GameData.CombatDeck [7], new d2.Vector ()));
		// Reports the nation and whether the ad reward was taken this scene.
		AnalyticsCustomEvent.CombatPvEStart (nation.ToString(), _deckManager.AdMovie);
		game.NATION aiNation;
		List<UnitInfo> aiDeck = new List<UnitInfo> ();
		// CombatAI chooses the AI's nation and fills aiDeck.
		CombatAI.GetRandomDeck (nation, out aiNation, aiDeck);
		// The player is the INPUT side at the bottom; the AI takes the INPUT_AI side at the top.
		MatchInfo.Down.Init (PLAYER_MODE.INPUT, 0, "User", 10, nation, myDeck);
		MatchInfo.Up.Init (PLAYER_MODE.INPUT_AI, 1, "COM", 10, aiNation, aiDeck);
		MatchInfo.Setting (GAME_MODE.COMBAT_PVE, game.SIDE.DOWN);
        MatchInfo._mapNo = 0;

        SceneManager.LoadScene ("GameCombat");
	}

    public void ViewAdMovie()
    {       
		
        // After one successful watch the button does nothing for the rest of the scene.
        if (_deckManager.AdMovie)
        {
            return;
        }

        if (AdsManager.Instance.IsReady("CombatDeckAd"))
        {
            AdsManager.Instance.ShowAds("CombatDeckAd");
        }
        else
        {
            NotificationCenter notificationCenter = SceneSingleton<NotificationCenter>.Instance;

            if (notificationCenter != null)
            {
                // Subscribed before LoadAd so the load result for this request reaches
                // On_AdsManager_Ads_RequestFinished.
                notificationCenter.AddObserver(On_AdsManager_Ads_RequestFinished, Message.AdsManager_Ads_RequestFinished);

                AdsManager.Instance.LoadAd("CombatDeckAd");
            }
            else
            {
                // With no NotificationCenter the load result could not be delivered, so the popup
                // is shown at once.
                ShowNoAdsAlertPopup();
            }
        }
    }

    private void ViewAdMovieComplete()
    {
        // The AdMovie latch is set first, so ViewAdMovie ignores the ad from now on.
        _deckManager.AdMovie = true;       
        EventAdButton.SetActive(false);
        // Picks the random epic before the toast and the slot manager use it.
        RandomEpic.SetRandom();
        RandomEpic.SetOneTimeEpicToastPopup(OneTimeEpicToastPopup, RandomEpic._epic1);
        
        CombatSlotManager _slotManager = GameObject.Find("GameManagers").GetComponent<CombatSlotManager>();
        _slotManager.ActivateOnetimeEpic();
        
    }  

    public void ShowNoAdsAlertPopup()
    {
        Debug.LogError("No AD!!");
        _noAdPopup.SetActive(true);
    }

    private void On_AdsManager_Ads_WatchFinished(Notification notification)
    {
        EAdsResult result = (EAdsResult)notification.userInfo["result"];
        // Watch results for other zones also arrive here and are ignored by the check below.
        string zoneId = (string)notification.userInfo["zoneId"];
        
        // Only a Finished result for this zone grants the reward.
        if (result == EAdsResult.Finished && zoneId.Equals("CombatDeckAd"))
        {
            ViewAdMovieComplete();
        }
    }
  
    private void On_AdsManager_Ads_RequestFinished(Notification notification)
    {
        // Fired for the load result of any zone, because AdsManager tags each message with its
        // latest requested zone.
        EAdsReadyState result = (EAdsReadyState)notification.userInfo["state"];
        string zoneId = (string)notification.userInfo["zoneId"];

        // Only this zone's load result removes the observer, so a pending CombatDeckAd request
        // still gets its own.
        if (zoneId.Equals("CombatDeckAd") == true)
        {
            // 한번만 받고 옵저버 제거
            SceneSingleton<NotificationCenter>.Instance.RemoveObserver(On_AdsManager_Ads_RequestFinished);

            if (result == EAdsReadyState.NotReady)
            {
                // A failed load shows the no-ads popup.
                ShowNoAdsAlertPopup();
            }
            else if (result == EAdsReadyState.Ready)
            {
                //광고 준비완료 보여주기
                if (AdsManager.Instance.IsReady("CombatDeckAd"))
                {
                    // The IsReady call just above sets readyAdsPlatform, which ShowAds needs; a
                    // Ready message alone does not set it.
                    AdsManager.Instance.ShowAds("CombatDeckAd");
                }
                else
                {
                    ShowNoAdsAlertPopup();
                }
            }
        }
    }
}
