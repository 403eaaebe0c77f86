/*
 * Single MonoBehaviour that sends ad requests from game code to registered ad platforms in
 * priority order and turns platform callbacks into NotificationCenter messages. Awake keeps one
 * instance and fills zoneIdDictByAdsPlatform, which maps game zone names to per-platform ad unit
 * ids and types. It then adds AdsAdMob, which registers itself through AdsPlatformInitialized.
 * LoadAd asks platforms to load; they answer through AdsLoadComplete or AdsLoadFail, which update
 * loadedAdsDict and post RequestFinished. IsReady chooses readyAdsPlatform, which ShowAds then
 * uses, so IsReady must come first. Watch results come in through AdsCallbackhandler and go out as
 * WatchFinished, tagged with currentZoneId.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 광고 플랫폼 관리자.
/// </summary>
public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Chosen by the last IsReady call and cleared when that call finds nothing; while it is null,
    /// ShowAds only logs a warning.
    /// </summary>
    private IAdsPlatform readyAdsPlatform;
    /// <summary>
    /// Last game zone name passed to IsReady, LoadAd or ShowAds. Platform callbacks carry no zone,
    /// so every posted message is tagged with whichever zone was set last.
    /// </summary>
    private string currentZoneId = null;
    // AdsManager 노출 순서.
    private string[] priority = new string[] { "admob" };

    /// <summary>
    /// Platforms whose latest load event was a success, by name. A single failed load removes the
    /// platform, even if other units on it are loaded.
    /// </summary>
    private Dictionary<string, IAdsPlatform> loadedAdsDict = new Dictionary<string, IAdsPlatform>();
    /// <summary>
    /// Every platform that has called AdsPlatformInitialized; LoadAd only reaches these.
    /// </summary>
    private Dictionary<string, IAdsPlatform> adsPlatformDict = new Dictionary<string, IAdsPlatform>();

    /// <summary>
    /// Outer key is the platform name and inner key is the game zone name; each value holds that
    /// platform's ad unit id and ad type.
    /// </summary>
    public Dictionary<string, Dictionary<string, AdZoneIdType>> zoneIdDictByAdsPlatform = new Dictionary<string, Dictionary<string, AdZoneIdType>>();

    private static AdsManager __instance = null;

    public static AdsManager Instance
    {
        get
        {
            // Found or created on first access, then kept across scene loads.
            if (__instance == null)
            {
                __instance = FindObjectOfType(typeof(AdsManager)) as AdsManager;
                if (__instance == null)
                {
                    GameObject go = new GameObject("AdsManager");
                    __instance = go.AddComponent<AdsManager>();
                }
                DontDestroyOnLoad(__instance.gameObject);
            }
            return __instance;
        }
    }

    void Awake()
    {
        // A second AdsManager destroys itself before InitPlacement and AddComponent run, so only
        // one AdsAdMob is ever created and registered.
        AdsManager[] objs = GameObject.FindObjectsOfType<AdsManager>();
        if (objs.Length > 1)
        {
            DestroyImmediate(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);

        // 광고 아이디 등록.
        InitPlacement();

        // 각 광고 플랫폼 생성.
        gameObject.AddComponent<AdsAdMob>();
    }
	
    void OnDestroy()
    {
        // Only the cached instance clears the static, so destroying a duplicate leaves the live
        // manager reachable.
        if (__instance != null && __instance == this)
        {
            __instance = null;
        }
    }

    /// <summary>
    /// 앱 아이디와 존아이디 등록.
    /// </summary>
    void InitPlacement()
    {
        // AdMob zoneId init
        Dictionary<string, AdZoneIdType> zoneIdDictAdmob = new Dictionary<string, AdZoneIdType>();
        // All four zones are rewarded video, so AdsAdMob creates no interstitials from this table.
        // Dictionary.Add throws if a zone name is repeated.
        zoneIdDictAdmob.Add("LobbyAd", new AdZoneIdType("ca-app-pub-", EAdsType.RewardedVideo));
        zoneIdDictAdmob.Add("WinReward", new AdZoneIdType("ca-app-pub-", EAdsType.RewardedVideo));
        zoneIdDictAdmob.Add("CustomAd", new AdZoneIdType("ca-app-pub-", EAdsType.RewardedVideo));
        zoneIdDictAdmob.Add("CombatDeckAd", new AdZoneIdType("ca-app-pub-", EAdsType.RewardedVideo));

        // 각 플랫폼 별 광고 존 아이디 값을 설정
        zoneIdDictByAdsPlatform.Add("admob", zoneIdDictAdmob);
    }

    /// <summary>
    /// 등록되어있는 애드가 있는 지 체크
    /// </summary>
    public bool IsReady(string zoneId)
    {
        // The first loaded platform in priority order that reports ready wins. Example:
        // IsReady("CombatDeckAd") with admob loaded looks up its unit id and calls
        // AdsAdMob.IsReady(id), which checks the rewarded singleton.
        for (int i = 0; i < priority.Length; i++)
        {
            string platformName = priority[i];
            Debug.Log("ads platform check = " + platformName);
            if (loadedAdsDict.ContainsKey(platformName))
            {
                IAdsPlatform platform = loadedAdsDict[platformName];
                if (zoneId != null && zoneIdDictByAdsPlatform.ContainsKey(platformName) && zoneIdDictByAdsPlatform[platformName].ContainsKey(zoneId))
                {
                    // currentZoneId changes here only when the zone is configured for this
                    // platform.
                    currentZoneId = zoneId;

                    var adZoneData = zoneIdDictByAdsPlatform[platformName][zoneId];
                    var adsPlatformZoneId = adZoneData.zoneId;

                    if (platform.IsReady(adsPlatformZoneId))
                    {
                        readyAdsPlatform = platform;
                        Debug.Log(string.Format("ready platform {0}", platform.Name));
                        return true;
                    }
                    Debug.Log(string.Format("not ready platform {0}", platform));
                }
                else
                {
                    // An unknown or null zone falls back to the parameterless check, which
                    // AdsAdMob always answers false.
                    if (platform.IsReady())
                    {
                        readyAdsPlatform = platform;
                        Debug.Log(string.Format("ready platform {0}", platform.Name));
                        return true;
                    }
                    Debug.Log(string.Format("not ready platform {0}", platform));
                }
            }
            else
            {
                Debug.LogWarning("not exist platform name : " + platformName);
            }
        }
        // Cleared so ShowAds cannot use a platform chosen by an earlier call.
        readyAdsPlatform = null;
        return false;
    }

    /// <summary>
    /// 광고를 로드함
    /// </summary>
    public void LoadAd(string zoneId)
    {
        // The zone lookups below use the indexer, so zoneId must exist in the table of every
        // registered platform in priority, or a KeyNotFoundException is thrown.
        Debug.Log("AdsManager.LoadAd :" + zoneId);
        // 플랫폼 별 로드
        for (int i = 0; i < priority.Length; i++)
        {
            string platformName = priority[i];
            Debug.Log("ads platform check = " + platformName);
            if (adsPlatformDict.ContainsKey(platformName))
            {
                IAdsPlatform platform = adsPlatformDict[platformName];
                currentZoneId = zoneId;

                var adZoneData = zoneIdDictByAdsPlatform[platformName][zoneId];
                var adsPlatformZoneId = adZoneData.zoneId;

                // Only the request is made here; the result arrives later through AdsLoadComplete
                // or AdsLoadFail.
                platform.Load(adsPlatformZoneId);
            }
            else
            {
                Debug.LogWarning("not exist platform name : " + platformName);
            }
        }
    }

    /// <summary>
    /// 광고를 보여줌
    /// </summary>
    public void ShowAds(string zoneId)
    {
        Debug.Log("AdsManager :: ShowAds : " + zoneId);
        // Depends on the platform chosen by the last IsReady. A configured zone is turned into its
        // ad unit id, and an unconfigured name is passed through unchanged.
        if (readyAdsPlatform != null)
        {
            string platformName = readyAdsPlatform.Name;
            Debug.Log("AdsManager :: ShowAds : 1 " + platformName);
            if (zoneIdDictByAdsPlatform.ContainsKey(platformName) == true)
            {
                Debug.Log("AdsManager :: ShowAds : 2 " + platformName);
                Dictionary<string, AdZoneIdType> zoneIdDict = zoneIdDictByAdsPlatform[platformName];
                if (zoneIdDict.ContainsKey(zoneId) == true)
                {
                    Debug.Log("AdsManager :: ShowAds : 3 " + zoneId);
                    currentZoneId = zoneId;
                    string id = zoneIdDict[zoneId].zoneId;
                    readyAdsPlatform.Show(id);
                }
                else
                {
                    Debug.Log("AdsManager :: ShowAds : 4 " + zoneId);
                    currentZoneId = zoneId;
                    readyAdsPlatform.Show(zoneId);
                }
            }
            else
            {
                Debug.Log("AdsManager :: ShowAds : 2 -1 " + platformName);
                // placementId 검사하지 않음 (AdMob)
                currentZoneId = zoneId;
                readyAdsPlatform.Show(zoneId);
            }
        }
        else
        {
            // 준비 안됨
            Debug.LogWarning("AdPlatformNotReady");
        }
    }

    /// <summary>
    /// 광고 플랫폼의 초기화가 완료되었을 때 수신
    /// </summary>
    public void AdsPlatformInitialized(IAdsPlatform platform)
    {
        // Registering under an existing name replaces the earlier platform.
        adsPlatformDict[platform.Name] = platform;
    }

    /// <summary>
    /// 광고 플랫폼의 로드가 완료되었을 때 수신
    /// </summary>
    public void AdsLoadComplete(IAdsPlatform platform)
    {
        if (platform == null)
        {
            return;
        }
        // Marks the platform as loaded, which IsReady requires before it asks the platform
        // anything.
        loadedAdsDict[platform.Name] = platform;

        if (SceneSingleton<NotificationCenter>.Instance != null)
        {
            Dictionary<string, object> tmpDict = new Dictionary<string, object>();
            tmpDict.Add("state", EAdsReadyState.Ready);
            tmpDict.Add("zoneId", currentZoneId);
            // Listeners receive state Ready and the zone of the latest request, not necessarily
            // the zone that loaded.
            SceneSingleton<NotificationCenter>.Instance.PostNotification(Message.AdsManager_Ads_RequestFinished, tmpDict, 0.1f);
        }
    }

    public void AdsLoadFail(IAdsPlatform platform)
    {
        // Removes the platform, so IsReady skips it until a later load succeeds.
        if (loadedAdsDict.ContainsKey(platform.Name))
        {
            loadedAdsDict.Remove(platform.Name);
        }
        // As on the success path, nobody is told when the scene has no NotificationCenter.
        if (SceneSingleton<NotificationCenter>.Instance == null)
        {
            return;
        }
        Dictionary<string, object> tmpDict = new Dictionary<string, object>();
        tmpDict.Add("state", EAdsReadyState.NotReady);
        tmpDict.Add("zoneId", currentZoneId);
        SceneSingleton<NotificationCenter>.Instance.PostNotification(Message.AdsManager_Ads_RequestFinished, tmpDict, 0.1f);
    }

    /// <summary>
    /// 광고의 콜백 핸들러
    /// </summary>
    public void AdsCallbackhandler(EAdsResult result)
    {
        // Only logs; the branch chosen has no other effect.
        switch (result)
        {
            case EAdsResult.Finished:
                Debug.Log("AdsManager :: Ad Finished. Rewarding player...");
                break;
            case EAdsResult.Skipped:
                Debug.Log("AdsManager :: Ad skipped. Son, I am dissapointed in you");
                break;
            case EAdsResult.Failed:
                Debug.Log("AdsManager :: I swear this has never happened to me before");
                break;
        }

        // Posted for every result, including Skipped and Failed, when the scene has a
        // NotificationCenter. Listeners must check "result" themselves.
        if (SceneSingleton<NotificationCenter>.Instance == null)
        {
            return;
        }
        Dictionary<string, object> tmpDict = new Dictionary<string, object>();
        tmpDict.Add("result", result);
        tmpDict.Add("zoneId", currentZoneId);
        SceneSingleton<NotificationCenter>.Instance.PostNotification(Message.AdsManager_Ads_WatchFinished, tmpDict, 0.1f);
    }
}
