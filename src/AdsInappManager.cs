/*
 * Picks and shows ads from Unity Ads, Chartboost, Leadbolt, AdMob and AdColony through one object
 * that survives scene loads, and also opens store and policy pages and logs Flurry events. Start
 * fills in the network IDs and then starts each network, which begins caching ads. Callers then
 * use showInterstitialAd or showRewardedVideo, which walk a fixed priority list of readiness
 * checks and show the first ad that is ready. Rewards from every network end up in
 * userCompletedRewardedVideo. A PlayerPrefs value "inAppPurchased" equal to 1 blocks interstitials
 * and the banner, but rewarded videos are still shown.
 */
using UnityEngine;
using System.Collections.Generic;
using AppTrackerUnitySDK;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using System;
using ChartboostSDK;
using KHD;

public class  AdsInappManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first copy to wake up. Later copies compare against it and destroy themselves.
    /// </summary>
    private static AdsInappManager instance = null;

    private string unityAdsID;
    private string leadboltAPIKey;
    /// <summary>
    /// Set by the two Leadbolt show methods to record which kind was last shown, and cleared in
    /// onModuleClosed after a rewarded close.
    /// </summary>
    private bool itWasRewardedVideo;
    private string chartboostAppID;
    private string chartboostAppSignature;
    private string admobBannerId;
    private string admobStaticInterstitialId;
    private string admobVideoInterstitialId;
    private string admobRewardedVideoId;
    private BannerView admobBannerView;
    private InterstitialAd admobVideoInterstitial;
    private InterstitialAd admobStaticInterstitial;
    private RewardBasedVideoAd admobRewardedVideo;
    private string adcolonyAppid;
    private string adcolonyInterstitialZoneId;
    private string adcolonyRewardedVideoId;
    /// <summary>
    /// These two availability flags are driven only by AdColony callbacks in initializeAdColony.
    /// The isAdColony*Available methods report them as they stand.
    /// </summary>
    private bool isAdcolonyInterstitialAvailable = false;
    private bool isAdcolonyRewardedVideoAvailable = false;
    private AdColony.InterstitialAd Ad;
    private AdColony.InterstitialAd rAd;
    /// <summary>
    /// Set to true only when AdColony configuration returns at least one zone. Both AdColony cache
    /// methods do nothing while it is false.
    /// </summary>
    private bool isAdColonyConfigured;

    /// <summary>
    /// Inspector toggles read by showMoreApps and ShowPrivacyPolicy to choose which publisher's
    /// pages open.
    /// </summary>
    [Header("Android Settings")]
    public bool BraviTix;
    public bool QuaviZa;
    public bool MineRex;
    public bool NorvaVan;
    public bool TelnoRio;
    /// <summary>
    /// Left empty in the inspector, this turns off Flurry entirely: Start skips the session and
    /// logEvent returns early.
    /// </summary>
    public string flurryID =  string.Empty;

    /// <summary>
    /// Keeps a single manager across scenes. A duplicate has already run OnEnable and subscribed to
    /// Chartboost, and its OnDisable removes those handlers when the deferred Destroy takes effect.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Only the live instance clears the static field, so destroying a duplicate does not wipe the
    /// surviving reference.
    /// </summary>
    private void OnDestroy()
    {
        if (this == instance)
        {
            instance = null;
        }
    }

    #region UNITY SCRIPT METHODS

    /// <summary>
    /// Chartboost's events are static. Subscribing here and removing in OnDisable keeps handlers
    /// from piling up when the object is re-enabled, and drops them once the object is destroyed.
    /// </summary>
    void OnEnable()
    {
        //Listen to all impression-related events
        Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
        Chartboost.didInitialize += didInitialize;
        Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
        Chartboost.didDismissInterstitial += didDismissInterstitial;
        Chartboost.didCloseInterstitial += didCloseInterstitial;
        Chartboost.didClickInterstitial += didClickInterstitial;
        Chartboost.didCacheInterstitial += didCacheInterstitial;
        Chartboost.didDisplayInterstitial += didDisplayInterstitial;
        Chartboost.didFailToRecordClick += didFailToRecordClick;
        Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
        Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
        Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
        Chartboost.didClickRewardedVideo += didClickRewardedVideo;
        Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
        Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;
        Chartboost.didCacheInPlay += didCacheInPlay;
        Chartboost.didFailToLoadInPlay += didFailToLoadInPlay;
        Chartboost.didPauseClickForConfirmation += didPauseClickForConfirmation;
        Chartboost.willDisplayVideo += willDisplayVideo;
    }

    void OnDisable()
    {
        //Remove event handlers
        Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
        Chartboost.didInitialize -= didInitialize;
        Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
        Chartboost.didDismissInterstitial -= didDismissInterstitial;
        Chartboost.didCloseInterstitial -= didCloseInterstitial;
        Chartboost.didClickInterstitial -= didClickInterstitial;
        Chartboost.didCacheInterstitial -= didCacheInterstitial;
        Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
        Chartboost.didFailToRecordClick -= didFailToRecordClick;
        Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
        Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
        Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
        Chartboost.didClickRewardedVideo -= didClickRewardedVideo;
        Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
        Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;
        Chartboost.didCacheInPlay -= didCacheInPlay;
        Chartboost.didFailToLoadInPlay -= didFailToLoadInPlay;
        Chartboost.didPauseClickForConfirmation -= didPauseClickForConfirmation;
        Chartboost.willDisplayVideo -= willDisplayVideo;
    }
    #endregion

    /// <summary>
    /// IDs must be assigned before the initialize calls below, because each of them reads its
    /// fields.
    /// </summary>
    void Start()
    {

        //App ID
        unityAdsID = "YOUR_UNITY_ADS_GAME_ID";
        leadboltAPIKey = "YOUR_LEADBOLT_API_KEY";
        chartboostAppID = "YOUR_CHARTBOOST_APP_ID";
        chartboostAppSignature = "YOUR_CHARTBOOST_APP_SIGNATURE";
        admobBannerId = "YOUR_ADMOB_BANNER_UNIT_ID";        
        admobRewardedVideoId = "YOUR_ADMOB_REWARDED_VIDEO_UNIT_ID";        
        admobStaticInterstitialId = "YOUR_ADMOB_STATIC_INTERSTITIAL_UNIT_ID";        
        admobVideoInterstitialId = "YOUR_ADMOB_VIDEO_INTERSTITIAL_UNIT_ID";
        adcolonyAppid = "YOUR_ADCOLONY_APP_ID";
        adcolonyInterstitialZoneId = "YOUR_ADCOLONY_INTERSTITIAL_ZONE_ID";
        adcolonyRewardedVideoId = "YOUR_ADCOLONY_REWARDED_ZONE_ID";

        // Every network starts caching here. The AdMob banner is also created and shown at once
        // unless the purchase flag is already set.
        initializeUnityAds();
        initializeChartboost();
        initializeLeadbolt();
        initializeAdmob();
        initializeAdColony();

        // The same ID is passed as both of StartSession's first two arguments.
        if (flurryID != string.Empty)
        {
            FlurryAnalytics.Instance.SetDebugLogEnabled(false);
            FlurryAnalytics.Instance.StartSession(flurryID, flurryID, true);
        }

    }

    /// <summary>
    /// Every reward path ends here: Unity's Finished result, Chartboost completion, a Leadbolt
    /// close with reward, AdMob OnAdRewarded and a successful AdColony grant. Any actual reward
    /// logic belongs in this method.
    /// </summary>
    void userCompletedRewardedVideo()
    {
        Debug.Log("Rewarded video completed: the user gets the reward");
    }

#region SHOW ADS METHODS

    /// <summary>
    /// Shows at most one ad per call. Example: if Unity's "video" placement is not ready but the
    /// Chartboost GameScreen interstitial is cached, Chartboost shows and nothing further is tried.
    /// Only when all four video sources fail does it fall through to static interstitials.
    /// </summary>
    public void showInterstitialAd()
    {
        // GetInt returns 0 for a missing key, so the ads still run until a purchase stores 1.
        if (PlayerPrefs.GetInt("inAppPurchased") == 1)
        {
            return;
        }

        if (isUnityVideoAvailable())
        {
            showUnityVideoAd();
        }
        else if (isChartboostVideoAvailable())
        {
            showChartboostVideo();
        }

        else if (isAdColonyVideoAvailable())
        {
            showAdColonyVideoAd();
        }

        else if (isAdmobVideoInterstitialAvailable())
        {
            showAdmobVideoInterstitial();
        }
        else
        {
            showStaticInterstitial();
        }
    }

    /// <summary>
    /// Second tier, in the order Chartboost Default interstitial, Leadbolt "inapp", AdMob static.
    /// If none is ready, the call simply shows nothing.
    /// </summary>
    void showStaticInterstitial()
    {
        if (PlayerPrefs.GetInt("inAppPurchased") == 1)
        {
            return;
        }
        if (isChartboostInterstitialAvailable())
        {
            showChartboostInterstitial();
        }
        else if (isLeadboltVideoAvailable())
        {
            showLeadboltVideo();
        }

        else if (isAdmobStaticInterstitialAvailable())
        {
            showAdmobStaticInterstitial();
        }
    }

    /// <summary>
    /// Checks the same five sources in the same order as showRewardedVideo, so a true result means
    /// that method will find something to show, provided nothing changes in between.
    /// </summary>
    public bool isRewardedVideoAvailable()
    {
        if (isChartboostRewardedVideoAvailable() || isUnityRewardedVideoAvailable() || isLeadboltRewardedVideoAvailable() || isAdmobRewardedVideoAvailable() || isAdColonyRewardedVideoAvailable())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The reward is not granted on return. It arrives later through the chosen network's callback.
    /// There is no purchase check here, so buyers can still watch rewarded videos.
    /// </summary>
    public void showRewardedVideo()
    {
        if (isChartboostRewardedVideoAvailable())
        {
            showChartboostRewardedVideo();
        }

        else if (isUnityRewardedVideoAvailable())
        {
            showUnityRewardedVideo();
        }

        else if (isLeadboltRewardedVideoAvailable())
        {
            showLeadboltRewardedVideo();
        }

        else if (isAdmobRewardedVideoAvailable())
        {
            showAdmobRewardedVideo();
        }

        else if (isAdColonyRewardedVideoAvailable())
        {
            showAdColonyRewardedVideoAd();
        }
    }
    
#endregion

    #region UNITY ADS
    /// <summary>
    /// The false argument turns off Unity Ads test mode. On platforms where Advertisement is
    /// unsupported, initialization is skipped and both Unity readiness checks are expected to stay
    /// false.
    /// </summary>
    void initializeUnityAds()
    {
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(unityAdsID, false);
        }
    }

    /// <summary>
    /// The "video" and "rewardedVideo" strings are Unity Ads placement IDs and must match those set
    /// up for the game.
    /// </summary>
    bool isUnityVideoAvailable()
    {
        return Advertisement.IsReady("video");
    }

    bool isUnityRewardedVideoAvailable()
    {
        return Advertisement.IsReady("rewardedVideo");
    }

    /// <summary>
    /// Shown with no result callback, so a finished ad here never grants a reward.
    /// </summary>
    void showUnityVideoAd()
    {
        Advertisement.Show("video");
    }

    void showUnityRewardedVideo()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show("rewardedVideo", options);
    }

    /// <summary>
    /// Only Finished grants a reward. Skipped and Failed are just logged.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Video completed. User rewarded ");
                userCompletedRewardedVideo();
                break; 
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped.");
                break; 
            case ShowResult.Failed:
                Debug.LogError("Video failed to show.");
                break;
        }
    }
    #endregion
    #region CHARTBOOST
    /// <summary>
    /// Caches three slots: the Default interstitial, the Default rewarded video and the GameScreen
    /// interstitial. The GameScreen slot is what isChartboostVideoAvailable checks.
    /// </summary>
    void initializeChartboost()
    {
        Chartboost.CreateWithAppId(chartboostAppID, chartboostAppSignature);

        Chartboost.cacheInterstitial(CBLocation.Default);
        Chartboost.cacheRewardedVideo(CBLocation.Default);
        Chartboost.cacheInterstitial(CBLocation.GameScreen);

        // Library auto-caching is switched on in addition to the explicit cache call after each
        // show.
        Chartboost.setAutoCacheAds(true);
    }

    bool isChartboostVideoAvailable()
    {
        return Chartboost.hasInterstitial(CBLocation.GameScreen);
    }

    bool isChartboostRewardedVideoAvailable()
    {
        return Chartboost.hasRewardedVideo(CBLocation.Default);

    }

    bool isChartboostInterstitialAvailable()
    {
        return Chartboost.hasInterstitial(CBLocation.Default);
    }

    /// <summary>
    /// Re-caches the same location right after showing, so a later check can find a fresh ad.
    /// </summary>
    void showChartboostVideo()
    {
        Chartboost.showInterstitial(CBLocation.GameScreen);
        Chartboost.cacheInterstitial(CBLocation.GameScreen);
    }

    void showChartboostRewardedVideo()
    {
        Chartboost.showRewardedVideo(CBLocation.Default);
        Chartboost.cacheRewardedVideo(CBLocation.Default);
    }

    void showChartboostInterstitial()
    {
        Chartboost.showInterstitial(CBLocation.Default);
        Chartboost.cacheInterstitial(CBLocation.Default);
    }

    /// <summary>
    /// Location and reward amount are ignored, so any completed Chartboost rewarded video grants
    /// the same reward.
    /// </summary>
    void didCompleteRewardedVideo(CBLocation location, int reward)
    {
        userCompletedRewardedVideo();
    }

    /// <summary>
    /// This and the handlers below do nothing. They exist so that every subscription in OnEnable
    /// has a matching method.
    /// </summary>
    void didInitialize(bool status)
    {
        
    }

    void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
    {

    }

    void didDismissInterstitial(CBLocation location)
    {
         
    }

    void didCloseInterstitial(CBLocation location)
    {
         
    }

    void didClickInterstitial(CBLocation location)
    {
         
    }

    void didCacheInterstitial(CBLocation location)
    {
         
    }

    void didDisplayInterstitial(CBLocation location)
    {
         
    }

    void didFailToRecordClick(CBLocation location, CBClickError error)
    {
         
    }

    void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
    {
         
    }

    void didDismissRewardedVideo(CBLocation location)
    {
         
    }

    void didCloseRewardedVideo(CBLocation location)
    {
         
    }

    void didClickRewardedVideo(CBLocation location)
    {
         
    }

    void didCacheRewardedVideo(CBLocation location)
    {
         
    }

    void didDisplayRewardedVideo(CBLocation location)
    {
         
    }

    void didCacheInPlay(CBLocation location)
    {
         
    }

    void didFailToLoadInPlay(CBLocation location, CBImpressionError error)
    {
         
    }

    void didPauseClickForConfirmation()
    {
         
    }

    void willDisplayVideo(CBLocation location)
    {
         
    }

    #endregion

    #region LEADBOLT
    /// <summary>
    /// Leadbolt module "inapp" backs the static-interstitial tier and "video" backs the rewarded
    /// tier. The close handler is added once here and never removed.
    /// </summary>
    void initializeLeadbolt()
    {
        AppTrackerAndroid.startSession(leadboltAPIKey, true);
        AppTrackerAndroid.loadModuleToCache("inapp"); //leadbolt Interstitial ad
        AppTrackerAndroid.loadModuleToCache("video");//leadbolt Videoad
        AppTrackerAndroid.onModuleClosedEvent += onModuleClosed;
    }

    bool isLeadboltVideoAvailable()
    {
        return AppTrackerAndroid.isAdReady("inapp");
    }

    bool isLeadboltRewardedVideoAvailable()
    {
        return AppTrackerAndroid.isAdReady("video");
    }

    /// <summary>
    /// loadModule shows the cached module, and the follow-up cache call prepares the next one.
    /// </summary>
    void showLeadboltVideo()
    {
        itWasRewardedVideo = false;
        AppTrackerAndroid.loadModule("inapp");
        AppTrackerAndroid.loadModuleToCache("inapp");
    }

    void showLeadboltRewardedVideo()
    {
        itWasRewardedVideo = true;
        AppTrackerAndroid.loadModule("video");
        AppTrackerAndroid.loadModuleToCache("video");
    }

    /// <summary>
    /// The library's reward flag alone decides the reward. The placement is ignored, so a rewarded
    /// close from either module counts.
    /// </summary>
    void onModuleClosed(string placement, bool reward)
    {
        if (reward)
        {
            userCompletedRewardedVideo();
            itWasRewardedVideo = false;
        }
    }

    #endregion

    #region ADMOB

    /// <summary>
    /// All four AdMob units are requested in Start. The IsLoaded checks below rely on these fields
    /// being set, so they must not run before Start.
    /// </summary>
    void initializeAdmob()
    {
        fetchAdmobBannerAd();
        fetchAdmobStaticInterstitial();
        fetchAdmobVideoInterstitial();
        fetchAdmobRewardedVideo();


    }

    /// <summary>
    /// With the purchase flag set, the banner is never created and the field stays null, which is
    /// why hideBannerAd checks for null.
    /// </summary>
    void fetchAdmobBannerAd()
    {
        if (PlayerPrefs.GetInt("inAppPurchased") == 1)
        {
            return;
        }
        // Show is called straight after LoadAd rather than from a load callback.
        admobBannerView = new BannerView(admobBannerId, AdSize.SmartBanner, AdPosition.Top);
        var request = new AdRequest.Builder().Build();
        admobBannerView.LoadAd(request);
        admobBannerView.Show();

    }

    /// <summary>
    /// Each fetch replaces the field with a new ad object, so IsLoaded always looks at the latest
    /// request.
    /// </summary>
    void fetchAdmobVideoInterstitial()
    {
        admobVideoInterstitial = new InterstitialAd(admobVideoInterstitialId);
        var request = new AdRequest.Builder().Build();
        admobVideoInterstitial.LoadAd(request);
    }

    void fetchAdmobStaticInterstitial()
    {
        admobStaticInterstitial = new InterstitialAd(admobStaticInterstitialId);
        var request = new AdRequest.Builder().Build();
        admobStaticInterstitial.LoadAd(request);
    }

    void fetchAdmobRewardedVideo()
    {
        // The rewarded ad is a shared singleton, so it is reloaded with the unit ID each time
        // instead of being rebuilt.
        admobRewardedVideo = RewardBasedVideoAd.Instance;
        var request = new AdRequest.Builder()
            .Build();
        admobRewardedVideo.LoadAd(request, admobRewardedVideoId);
        // The singleton keeps its handlers across fetches, so the old one goes before it is added.
        admobRewardedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        admobRewardedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
    }

    bool isAdmobRewardedVideoAvailable()
    {
        return admobRewardedVideo.IsLoaded();
    }

    bool isAdmobVideoInterstitialAvailable()
    {
        return admobVideoInterstitial.IsLoaded();
    }

    bool isAdmobStaticInterstitialAvailable()
    {
        return admobStaticInterstitial.IsLoaded();
    }

    /// <summary>
    /// Requests a replacement right after Show, so the next readiness check tests the new request.
    /// </summary>
    void showAdmobStaticInterstitial()
    {
        admobStaticInterstitial.Show();
        fetchAdmobStaticInterstitial();
    }

    void showAdmobVideoInterstitial()
    {
          admobVideoInterstitial.Show();
        fetchAdmobVideoInterstitial();
    }

    /// <summary>
    /// The reward comes through OnAdRewarded, not from this call. The fetch right after only
    /// prepares the next video.
    /// </summary>
    void showAdmobRewardedVideo()
    {
        admobRewardedVideo.Show();
        fetchAdmobRewardedVideo();
    }

    /// <summary>
    /// The Reward amount and type in args are ignored.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        userCompletedRewardedVideo();
        

    }

    public void hideBannerAd()
    {
        // No banner was created when the purchase flag was set at start.
        if (admobBannerView == null)
        {
            return;
        }
        admobBannerView.Hide();
    }

    /// <summary>
    /// Re-shows the banner made in Start. After a purchase the flag keeps it hidden.
    /// </summary>
    public void showBannerAd()
    {
        if (PlayerPrefs.GetInt("inAppPurchased") == 1)
        {
            return;
        }
        admobBannerView.Show();
    }
    #endregion

    #region ADCOLONY

    /// <summary>
    /// Both zone IDs are registered in one Configure call. Every callback below separates the two
    /// zones by comparing ZoneId with the configured IDs.
    /// </summary>
    void initializeAdColony()
    {
        AdColony.Ads.Configure(adcolonyAppid, null, new string[] { adcolonyInterstitialZoneId, adcolonyRewardedVideoId });
        // A null or empty zone list leaves AdColony unconfigured, and no ads are ever requested.
        // On success, both zones are requested at once.
        AdColony.Ads.OnConfigurationCompleted += (List<AdColony.Zone> zones) => {
            if (zones == null || zones.Count <= 0)
            {
                isAdColonyConfigured = false;
            }
            else
            {
                isAdColonyConfigured = true;
                cacheAdColonyInterstitialAd();
                cacheAdColonyRewardedVideoAd();
            }
        };
        // Any filled zone that is not the interstitial zone is treated as rewarded, so it goes to
        // rAd and sets the rewarded flag.
        AdColony.Ads.OnRequestInterstitial += (AdColony.InterstitialAd ad_) =>
        {
            if (ad_.ZoneId == adcolonyInterstitialZoneId)
            {
                Ad = ad_;
                isAdcolonyInterstitialAvailable = true;
            }
            else
            {
                rAd = ad_;
                isAdcolonyRewardedVideoAvailable = true;
            }
        };
        AdColony.Ads.OnRequestInterstitialFailedWithZone += (_zoneID) =>
        {
            if (_zoneID == adcolonyInterstitialZoneId)
            {
                isAdcolonyInterstitialAvailable = false;
            }
            else if (_zoneID == adcolonyRewardedVideoId)
            {
                isAdcolonyRewardedVideoAvailable = false;
            }
        };
        // Opening an ad clears its flag, so it is not reported as ready again until the re-request
        // after showing fills in.
        AdColony.Ads.OnOpened += (AdColony.InterstitialAd ad_) =>
        {
            if (ad_.ZoneId == adcolonyInterstitialZoneId)
            {
                isAdcolonyInterstitialAvailable = false;
            }
            else if (ad_.ZoneId == adcolonyRewardedVideoId)
            {
                isAdcolonyRewardedVideoAvailable = false;
            }
        };
        AdColony.Ads.OnClosed += (AdColony.InterstitialAd ad_) =>
        {
            if (ad_.ZoneId == adcolonyInterstitialZoneId)
            {
                isAdcolonyInterstitialAvailable = false;

            }
            else if (ad_.ZoneId == adcolonyRewardedVideoId)
            {
                isAdcolonyRewardedVideoAvailable = false;

            }
        };
        // An expired ad is dropped along with its flag. It is not re-requested here, so that zone
        // stays unavailable until the next request.
        AdColony.Ads.OnExpiring += (AdColony.InterstitialAd ad_) =>
        {
            if (ad_.ZoneId == adcolonyInterstitialZoneId)
            {
                Ad = null;
                isAdcolonyInterstitialAvailable = false;
            }
            else if (ad_.ZoneId == adcolonyRewardedVideoId)
            {
                rAd = null;
                isAdcolonyRewardedVideoAvailable = false;
            }
        };
        // Only success grants a reward. The zone, name and amount are ignored.
        AdColony.Ads.OnRewardGranted += (zoneId, success, name, amount) =>
        {
            if (success)
            {
                userCompletedRewardedVideo();
            }
        };
    }

    void cacheAdColonyInterstitialAd()
    {
        if (isAdColonyConfigured)
        {
         AdColony.Ads.RequestInterstitialAd(adcolonyInterstitialZoneId, null);
        }
    }
    /// <summary>
    /// Both zones use the same request call. Only the rewarded one turns on the pre- and
    /// post-popups.
    /// </summary>
    void cacheAdColonyRewardedVideoAd()
    {
         if (isAdColonyConfigured)
        {
            AdColony.AdOptions options = new AdColony.AdOptions();
            options.ShowPrePopup = true;
            options.ShowPostPopup = true;
         AdColony.Ads.RequestInterstitialAd(adcolonyRewardedVideoId, options);
        }
    }

    public bool isAdColonyVideoAvailable()
    {
        return isAdcolonyInterstitialAvailable;
    }
    public bool isAdColonyRewardedVideoAvailable()
    {
        return isAdcolonyRewardedVideoAvailable;
    }

    /// <summary>
    /// The availability flag is cleared by OnOpened, not here. The request that follows refills Ad
    /// through OnRequestInterstitial once an ad arrives.
    /// </summary>
    public void showAdColonyVideoAd()
    {
        AdColony.Ads.ShowAd(Ad);
        cacheAdColonyInterstitialAd();
    }
    public void showAdColonyRewardedVideoAd()
    {
        AdColony.Ads.ShowAd(rAd);
        cacheAdColonyRewardedVideoAd();
    }
    #endregion

#region OTHER METHODS

    public void showMoreApps()
    {
        // The first true flag among BraviTix, QuaviZa, MineRex, NorvaVan and TelnoRio picks the
        // page. If none is set, nothing opens. ShowPrivacyPolicy uses the same order.
        if (BraviTix)
        {
            Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000001");
        }
        else if (QuaviZa)
        {
            Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000002");
        }
        else if (MineRex)
        {
            Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000003");
        }
        else if (NorvaVan)
        {
            Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000004");
        }
        else if (TelnoRio)
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Publisher");
        }
    }
    /// <summary>
    /// Builds a market-scheme link from this app's bundle identifier, so the store listing opens
    /// for whichever package is running.
    /// </summary>
    public void showRateUs()
    {
        Application.OpenURL("market://details?id="+Application.bundleIdentifier);
    }
    /// <summary>
    /// Each flag opens its own policy page. With no flag ticked, nothing opens.
    /// </summary>
    public void ShowPrivacyPolicy()
    {
        if (BraviTix)
        {
            Application.OpenURL("http://www.studio-one.example/privacy");
        }
        else if (QuaviZa)
        {
            Application.OpenURL("http://www.studio-two.example/privacy/");
        }
        else if (MineRex)
        {
            Application.OpenURL("http://www.studio-three.example/privacy/");
        }
        else if (NorvaVan)
        {
            Application.OpenURL("http://www.studio-four.example/privacy-policy.html");
        }
        else if (TelnoRio)
        {
            Application.OpenURL("http://www.studio-five.example/privacy_policy/");
        }
    }
    /// <summary>
    /// The debug line is logged on every call. The event reaches Flurry only when flurryID is set,
    /// which matches the session started in Start.
    /// </summary>
    public void logEvent(String e)
    {
        Debug.Log("here");
        if (flurryID == string.Empty)
        {
            return;
        }
        FlurryAnalytics.Instance.LogEvent(e);
    }
#endregion
}
