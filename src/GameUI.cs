/*
 * Drives the in-match HUD and the end-of-match flow. It shows messages, nation flags and scores,
 * and each end-screen button logs an analytics event for the current mode, may advance the saved
 * level, and then loads a scene. The game mode in MatchInfo selects LEVEL or CUSTOM handling
 * throughout. The rewarded-ad path runs through NotificationCenter: ViewAdMovie shows or requests
 * the "WinReward" ad, two handlers react to the load and watch results, and EndAdMovie grants gems
 * and notifies the popup registered by SetWinPopup.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using game;

public class GameUI : SceneSingleton<GameUI> {
    private Text          _message;
    private Text          _downScore; 
    private Text          _upScore;
    private Image         _downImage;
    private Image         _upImage;

    public Text           _endMessage;
    public GameObject     _noAdPopup;

    private bool          _adMovieFlag;

    private GameObject    _winPopup;

    private NATION        _downNation;
    private NATION        _upNation;

    /// <summary>
    /// The flag latches: once it is true, later sets are ignored, so ViewAdMovie stops offering the
    /// ad after the first completed view.
    /// </summary>
    public bool AdMovie {
        get { return _adMovieFlag; }
        set {
            if(_adMovieFlag){
                return;
            }
            _adMovieFlag = value;
        }
    }

	void Awake() {
		// The subscription must exist before any ad is watched; with no NotificationCenter in the
		// scene, finished views are never reported and no reward arrives.
		NotificationCenter notificationCenter = SceneSingleton<NotificationCenter>.Instance;

		if (notificationCenter != null) {
			notificationCenter.AddObserver (On_AdsManager_Ads_WatchFinished, Message.AdsManager_Ads_WatchFinished);
		}

        // Each Find path must match the HUD hierarchy, or Find returns null and the GetComponent
        // chain throws, ending Awake early.
        _message     = transform.Find( "Message" ).gameObject.GetComponent<Text>();
        _downScore   = transform.Find( "Scores/DownScore" ).gameObject.GetComponent<Text>();
        _upScore     = transform.Find( "Scores/UpScore" ).gameObject.GetComponent<Text>();
        _downImage   = transform.Find( "Scores/DownImage").gameObject.GetComponent<Image>();
        _upImage     = transform.Find( "Scores/UpImage").gameObject.GetComponent<Image>();
    }

    public void ShowMessage(string message) {
        _message.text = message;
    }

    public void HideMessage() {
        _message.gameObject.SetActive( false );
    }

    /// <summary>
    /// Both nations are kept for the end-of-match analytics calls; flag sprites are looked up by
    /// enum name plus a side suffix, such as a value X giving "X_DOWN" and "X_UP".
    /// </summary>
    public void SetNation(NATION downNation, NATION upNation) {
        _downNation = downNation;
        _upNation   = upNation;
        _downImage.sprite = Res.GetSprite(downNation.ToString() + "_DOWN");
        _upImage.sprite = Res.GetSprite(upNation.ToString() + "_UP");
    }

    public void SetScore(int downScore, int upScore) {
        _downScore.text = downScore.ToString();
        _upScore.text = upScore.ToString();
    }

    public void End(string message) {
        _endMessage.text = message;
    }


    /// <summary>
    /// Any mode other than LEVEL or CUSTOM leaves the scene unchanged.
    /// </summary>
    public void BackToLobby() {
        if(MatchInfo._gameMode == GAME_MODE.LEVEL) {
            SceneManager.LoadScene ("Lobby");
        } else if( MatchInfo._gameMode == GAME_MODE.CUSTOM){
            SceneManager.LoadScene ("Custom");
        }
    }

    public void BackToLobbyByCancel() {
        if(MatchInfo._gameMode == GAME_MODE.LEVEL) {
            // Convert.ToInt32 rounds the float seconds to the nearest whole number with ties to
            // even, so 12.5 s is reported as 12 and 13.5 s as 14.
            AnalyticsCustomEvent.LevelCancel( _downNation.ToString(), GameData.GetCurrentLevel(), GameData.GetLastLevel(), MatchInfo.AdMovie, Convert.ToInt32(Time.timeSinceLevelLoad) );
            SceneManager.LoadScene ("Lobby");
        } else if( MatchInfo._gameMode == GAME_MODE.CUSTOM){
            AnalyticsCustomEvent.CustomCancel( Convert.ToInt32(Time.timeSinceLevelLoad), _upNation.ToString(), MatchInfo.UpMoney, _downNation.ToString(), MatchInfo.DownMoney );
            SceneManager.LoadScene ("Custom");
        }
    }

    private void GoToNextLevelIfWin() {
        // A level advances only on a down-side win in LEVEL mode; a loss or a CUSTOM match keeps
        // the current level.
        if( GameManager.Instance.WinSide == SIDE.DOWN && MatchInfo._gameMode == GAME_MODE.LEVEL ) { 
            GameData.SetCurrentLevel(GameData.GetCurrentLevel()+1);
        }
    }

    public void BackToHome() {
        if(MatchInfo._gameMode == GAME_MODE.LEVEL) {
            AnalyticsCustomEvent.LevelEnd( GameData.GetCurrentLevel(), GameData.GetLastLevel(), GameManager.Instance.WinSide == SIDE.DOWN, AdMovie, "home" );
        } else if( MatchInfo._gameMode == GAME_MODE.CUSTOM){
            AnalyticsCustomEvent.CustomEnd( _downNation.ToString(), MatchInfo.DownMoney, _upNation.ToString(), MatchInfo.UpMoney, GameManager.Instance.WinSide == SIDE.DOWN );
        }

        // This runs after the analytics call, so LevelEnd reports the level just played rather
        // than the next one.
        GoToNextLevelIfWin();
        SceneManager.LoadScene ("Home");
    }

    public void NextLevel() {
        if(MatchInfo._gameMode == GAME_MODE.LEVEL) {
            AnalyticsCustomEvent.LevelEnd( GameData.GetCurrentLevel(), GameData.GetLastLevel(), GameManager.Instance.WinSide == SIDE.DOWN, AdMovie, "next" );
        } else if( MatchInfo._gameMode == GAME_MODE.CUSTOM){
            AnalyticsCustomEvent.CustomEnd( _downNation.ToString(), MatchInfo.DownMoney, _upNation.ToString(), MatchInfo.UpMoney, GameManager.Instance.WinSide == SIDE.DOWN );
        }

        GoToNextLevelIfWin();
        BackToLobby();
    }


    public void RetryLevel() {
        if(MatchInfo._gameMode == GAME_MODE.LEVEL) {
            AnalyticsCustomEvent.LevelEnd( GameData.GetCurrentLevel(), GameData.GetLastLevel(), GameManager.Instance.WinSide == SIDE.DOWN, AdMovie, "retry" );
        } else if( MatchInfo._gameMode == GAME_MODE.CUSTOM){
            AnalyticsCustomEvent.CustomEnd( _downNation.ToString(), MatchInfo.DownMoney, _upNation.ToString(), MatchInfo.UpMoney, GameManager.Instance.WinSide == SIDE.DOWN );
        }

        // GoToNextLevelIfWin is skipped here, so a retry replays the same level even after a win.
        BackToLobby();
    }


    public void GameStop() {
        // InputManager times taps with unscaled time, so clicks still register while the game is
        // stopped.
        Time.timeScale = 0.0f;
    }

    public void GameContinue() {
        Time.timeScale = 1.0f;
    }


    public void ViewAdMovie() {
        if( SceneSingleton<GameUI>.Instance.AdMovie ) {
            return;
        }

        // If no ad is ready, this subscribes to the load result and then requests one;
        // On_AdsManager_Ads_RequestFinished decides whether to play it.
        if( AdsManager.Instance.IsReady("WinReward") ){
            AdsManager.Instance.ShowAds("WinReward");
        } else {
            NotificationCenter notificationCenter = SceneSingleton<NotificationCenter>.Instance;
            if (notificationCenter != null) {
                notificationCenter.AddObserver (On_AdsManager_Ads_RequestFinished, Message.AdsManager_Ads_RequestFinished);
                AdsManager.Instance.LoadAd ("WinReward");
            }else {
                ShowNoAdsAlertPopup();
            }
        }
    }

    public void SetWinPopup( GameObject winPopup ) {
        _winPopup = winPopup;
    }

    public void EndAdMovie() {
        // SetWinPopup must have run first, because the popup is reached through _winPopup.
        AdMovie = true;
        GameData.AddGem(GemTable.GetLevelWinAds());
        _winPopup.GetComponent<WinPopup>().EndAdMovie();
    }

    public void ShowNoAdsAlertPopup() {
        Debug.LogError("No AD!!");
        if( _noAdPopup != null ) {
            _noAdPopup.SetActive(true);
        }
    }

	private void On_AdsManager_Ads_WatchFinished (Notification notification) {
		// Both keys must be present with these types, or the casts throw; only a fully finished
		// "WinReward" view grants the reward.
		EAdsResult result = (EAdsResult)notification.userInfo[ "result" ];
		string     zoneId = (string)notification.userInfo[ "zoneId" ];
		if (result == EAdsResult.Finished && zoneId.Equals("WinReward")) {
            SceneSingleton<GameUI>.Instance.EndAdMovie();
		}
    }
	private void On_AdsManager_Ads_RequestFinished (Notification notification) {
		EAdsReadyState state = (EAdsReadyState)notification.userInfo[ "state" ];
		string     zoneId = (string)notification.userInfo[ "zoneId" ];
		if (zoneId.Equals("WinReward")) {
			// The handler unsubscribes on the first "WinReward" answer, so each load request is
			// handled once; answers for other zones keep the subscription in place.
			SceneSingleton<NotificationCenter>.Instance.RemoveObserver( On_AdsManager_Ads_RequestFinished );
			if (state == EAdsReadyState.NotReady) {
                ShowNoAdsAlertPopup();
			} else if (state == EAdsReadyState.Ready) {
				// Readiness is checked again before showing, and the no-ad popup appears if it has
				// changed. States other than Ready and NotReady are ignored.
				if (AdsManager.Instance.IsReady ("WinReward")) {
					AdsManager.Instance.ShowAds ("WinReward");
				} else {
                    ShowNoAdsAlertPopup();
				}
			}
		}
	}    
}
