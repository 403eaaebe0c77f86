/*
 * Connects the Google Mobile Ads SDK to the IAdsPlatform interface that AdsManager drives. On
 * Awake it registers itself with the AdsManager on the same GameObject, initializes the SDK, and
 * works through every zone configured under "admob". An interstitial zone gets its own
 * InterstitialAd, stored by ad unit id and loaded at once. A rewarded zone is loaded through the
 * one shared rewarded-video singleton. Every later lookup uses the ad unit id, and any id that is
 * not an interstitial key is routed to the rewarded singleton. SDK callbacks send load success or
 * failure back to the manager; on close the ad is reloaded and Skipped is reported unless a reward
 * came first.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System.Collections.Generic;


public class AdsAdMob : MonoBehaviour, IAdsPlatform
{
    private AdsManager manager;    
    /// <summary>
    /// SDK singleton shared by every rewarded zone, so all rewarded zones load into and show from
    /// this one object.
    /// </summary>
    private RewardBasedVideoAd rewardBasedVideoAd;
	/// <summary>
	/// Keyed by ad unit id (AdZoneIdType.zoneId), not by the manager's game zone name such as
	/// "CombatDeckAd".
	/// </summary>
	private Dictionary<string, InterstitialAd> interstitialAdDict;
    /// <summary>
    /// Links the reward and close events of one viewing: HandleOnAdRewarded sets it and
    /// HandleOnAdClosed reads it, then clears it.
    /// </summary>
    private bool rewarded;

    private string appId = "ca-app-pub-";

    public string Name
    {
        // Must match the platform key used in AdsManager's priority list and
        // zoneIdDictByAdsPlatform, or the manager never finds this platform or its zones.
        get { return "admob"; }
    }

    public AdsManager AdsManager
    {
        set { manager = value; }
    }

    /// <summary>
    /// Copies the values of the manager's "admob" zone table into an array in dictionary
    /// enumeration order; the four entries from InitPlacement give a four-element array.
    /// </summary>
    private AdZoneIdType[] GetZoneIdTypes()
    {
        if (!manager.zoneIdDictByAdsPlatform.ContainsKey(Name))
        {
            Debug.LogWarning("adcolony zoneid not exist!!");
            return null;
        }
        Dictionary<string, AdZoneIdType> zoneIdDict = manager.zoneIdDictByAdsPlatform[Name];
        AdZoneIdType[] zoneIdTypes = new AdZoneIdType[zoneIdDict.Count];
        int i = 0;
        foreach (AdZoneIdType asi in zoneIdDict.Values)
        {
            zoneIdTypes[i] = asi;
            i++;
        }
        return zoneIdTypes;
    }

    void Awake()
    {
        // AdsManager.Awake adds this component to its own GameObject, so GetComponent finds the
        // manager here. The registration that follows puts this platform into adsPlatformDict,
        // which AdsManager.LoadAd needs.
        AdsManager = GetComponent<AdsManager>();
        manager.AdsPlatformInitialized(this);
        // init
        MobileAds.Initialize(appId);
        // By the time this runs, AdsManager.Awake has already run InitPlacement, so the zone table
        // is filled.
        AdZoneIdType[] zoneIdTypes = GetZoneIdTypes();

        // Get singleton reward based video ad reference.
        rewardBasedVideoAd = RewardBasedVideoAd.Instance;
		interstitialAdDict = new Dictionary<string, InterstitialAd> ();
        // RewardBasedVideoAd is a singleton, so handlers should only be registered once.
        rewardBasedVideoAd.OnAdLoaded += this.HandleOnAdLoaded;
        rewardBasedVideoAd.OnAdFailedToLoad += this.HandleOnAdFailedToLoad;
        rewardBasedVideoAd.OnAdOpening += this.HandleOnAdOpening;
        rewardBasedVideoAd.OnAdStarted += this.HandleOnAdStarted;
        rewardBasedVideoAd.OnAdRewarded += this.HandleOnAdRewarded;
        rewardBasedVideoAd.OnAdLeavingApplication += this.HandleOnAdLeavingApplication;
        rewardBasedVideoAd.OnAdClosed += this.HandleOnAdClosed;

		// Routes each zone by its type; a zone of any other type is neither created nor loaded.
		for (int i = 0; i < zoneIdTypes.Length; i++) {
			AdZoneIdType zoneType = zoneIdTypes[i];
			if (zoneType.adType == EAdsType.Interstitial){
				InterstitialAd interstitialAd = new InterstitialAd(zoneType.zoneId);
				interstitialAd.OnAdLoaded += new System.EventHandler<System.EventArgs>(HandleOnAdLoaded);
				interstitialAd.OnAdFailedToLoad += new System.EventHandler<AdFailedToLoadEventArgs>(HandleOnAdFailedToLoad);
				interstitialAd.OnAdOpening += new System.EventHandler<System.EventArgs>(HandleOnAdOpening);
				interstitialAd.OnAdClosed += new System.EventHandler<System.EventArgs>(HandleOnAdClosed);
				interstitialAd.OnAdLeavingApplication += new System.EventHandler<System.EventArgs>(HandleOnAdLeavingApplication);
				// Dictionary.Add throws on a duplicate key, so two interstitial zones cannot share
				// one ad unit id.
				interstitialAdDict.Add(zoneType.zoneId, interstitialAd);
				LoadInterstitialAd(zoneType.zoneId);
			}else if (zoneType.adType == EAdsType.RewardedVideo){				
				// Every rewarded zone asks the same singleton to load. With the four rewarded
				// zones in InitPlacement, LoadAd is called four times.
				LoadVideoAd(zoneType.zoneId);
			}
		}
    }

	private void LoadVideoAd(string placementId)
	{		
		AdRequest request = new AdRequest.Builder().Build();
		rewardBasedVideoAd.LoadAd(request, placementId);
	}

	private void LoadInterstitialAd(string placementId)
	{		
		AdRequest request = new AdRequest.Builder().Build();
		// An id with no InterstitialAd is ignored, so nothing is requested.
		if (interstitialAdDict.ContainsKey (placementId)) {
			InterstitialAd interstitialAd = interstitialAdDict[placementId];
			interstitialAd.LoadAd(request);
		}
	}
	
    /// <summary>
    /// Always false. AdsManager falls back to this overload when a zone is unknown, so an unknown
    /// zone never counts as ready on this platform.
    /// </summary>
    public bool IsReady()
    {
        Debug.LogWarning("AdMob not support this method [IsReady()]. you must use zoneId!!");
        return false;
    }

    /// <summary>
    /// A known interstitial id returns that ad's IsLoaded. Any other id returns the rewarded
    /// singleton's IsLoaded, whichever rewarded unit it loaded.
    /// </summary>
    public bool IsReady(string placementId)
    {
        Debug.Log("AdsAbmob Ad IsReady()");
        if (interstitialAdDict.ContainsKey(placementId))
        {
            InterstitialAd interstitialAd = interstitialAdDict[placementId];
            if (interstitialAd != null)
            {
                Debug.Log("AdsAbmob Ad IsReady return " + interstitialAd.IsLoaded());
                return interstitialAd.IsLoaded();
            }
        }
        else if (rewardBasedVideoAd.IsLoaded())
        {
            return true;
        }
        return false;       
    }

    public void Show()
    {
        Debug.LogWarning("AdMob not support this method [Show()]. you must use zoneId!!");
    }

    /// <summary>
    /// Uses the same routing as IsReady(string), so a placement that is not an interstitial shows
    /// the shared rewarded ad.
    /// </summary>
    public void Show(string placement)
    {
        Debug.Log("AdsAbmob Show() :" + placement);
        if (interstitialAdDict.ContainsKey(placement))
        {
            InterstitialAd interstitialAd = interstitialAdDict[placement];
            if (interstitialAd != null)
            {
                Debug.Log("AdsAbmob interstitialAd - Show() :" + placement);
                interstitialAd.Show();
            }
        }
        else
        {
            Debug.Log("AdsAbmob rewardBasedVideoAd - Show() :" + placement);
            rewardBasedVideoAd.Show();
        }
    }

    /// <summary>
    /// Same split again: interstitial keys reload their own ad, and every other id is loaded as a
    /// rewarded unit.
    /// </summary>
    public void Load(string placementId)
    {
		if (interstitialAdDict.ContainsKey (placementId)) {
			LoadInterstitialAd(placementId);
		} else {
			LoadVideoAd(placementId);
		}
    }

    //Ad Callback
    public void HandleOnAdLoaded(object sender, System.EventArgs args)
    {
		// Used for both ad kinds. The manager learns only that this platform loaded, not which
		// unit, so its currentZoneId labels the notification.
		if (sender is RewardBasedVideoAd) {
			RewardBasedVideoAd ad = (RewardBasedVideoAd)sender;
			Debug.Log ("RewardVideo ad loaded.:" + ad.adUnitId);
		} else {
			InterstitialAd ad = (InterstitialAd)sender;
			Debug.Log ("InterstitialAd ad loaded." + ad.adUnitId);
		}
        manager.AdsLoadComplete(this);      
    }

    /// <summary>
    /// Shared by rewarded and interstitial ads, and any failure drops the whole platform from the
    /// manager's loaded set.
    /// </summary>
    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("RewardVideo Failed to load: " + args.Message);
        manager.AdsLoadFail(this);
    }

    public void HandleOnAdOpening(object sender, System.EventArgs args)
    {
        Debug.Log("RewardVideo ad opening.");
    }

    public void HandleOnAdStarted(object sender, System.EventArgs args)
    {
        Debug.Log("RewardVideo ad started playing.");
    }

    public void HandleOnAdRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        Debug.Log("User rewarded with: " + amount.ToString() + " " + type);
        // Only the reward event reports Finished. The close that follows then reports nothing, so
        // a watched rewarded ad produces Finished alone.
        rewarded = true;
        manager.AdsCallbackhandler(EAdsResult.Finished);
    }

    public void HandleOnAdLeavingApplication(object sender, System.EventArgs args)
    {
        Debug.Log("RewardVideo ad LeavingApplication.");
    }

    public void HandleOnAdClosed(object sender, System.EventArgs args)
    {
        Debug.Log("RewardVideo ad did closed.");
		// Reloads the ad that was just closed, so the next view has content without a separate
		// LoadAd call.
		if (sender is RewardBasedVideoAd) {
			RewardBasedVideoAd ad = (RewardBasedVideoAd)sender;			
			LoadVideoAd (ad.adUnitId);
		} else {
			InterstitialAd ad = (InterstitialAd)sender;			
			LoadInterstitialAd (ad.adUnitId);
		}
        // A close with no reward before it reports Skipped. Interstitials never raise a reward, so
        // an interstitial close always reports Skipped.
        if (!rewarded)
        {
            manager.AdsCallbackhandler(EAdsResult.Skipped);
        }
        // Cleared on every close so a reward from one viewing cannot suppress Skipped on the next.
        rewarded = false;
    }


}
