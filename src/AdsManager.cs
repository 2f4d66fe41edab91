/*
 * Keeps one persistent ad controller that loads AdMob banner, interstitial and rewarded video ads,
 * and falls back to Unity Ads and Chartboost when the preferred network has nothing ready. Awake
 * on the first instance initialises AdMob and shows a banner chosen by Banner_Size and
 * Banner_Position. It then loads an interstitial, initialises Unity Ads, wires and requests the
 * rewarded video, and caches a Chartboost interstitial; any later copy destroys itself. The Show
 * methods check each network's readiness in turn and then re-request or re-cache what they used.
 * They rely on AdmobBanner, AdmobInterstitial and rewardBasedVideo having been set up by Awake.
 */
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.Advertisements;
using ChartboostSDK;
public class AdsManager : MonoBehaviour
{

    /// <summary>
    /// Identifiers are filled in from the Inspector and passed to the ad SDKs in Awake and the Init
    /// and Request methods.
    /// </summary>
    [SerializeField]
    string AdmobAppId;
    [SerializeField]
    string BannerAdId;
    [SerializeField]
    string InterstitialAdId;
    [SerializeField]
    string RewardedVideoId;
    [SerializeField]
    string UnityAdId;
    /// <summary>
    /// Banner_Size and Banner_Position together select one of four Show*Banner calls in Awake;
    /// Smart and Top are both value 0, so a freshly added component shows a smart banner at the
    /// top.
    /// </summary>
    public enum BannerSize { Smart=0 ,Simple}
    public enum BannerAt { Top=0,Bottom}
    public BannerSize Banner_Size;
    public BannerAt Banner_Position;

    //Admob interstitial Ads
    //Admob Banner Ads
   
     BannerView AdmobBanner;
    InterstitialAd AdmobInterstitial;
    RewardBasedVideoAd rewardBasedVideo;

    static AdsManager instance = null;
    /// <summary>
    /// When no instance has registered yet, this creates a new GameObject carrying the component.
    /// Awake runs during AddComponent, so it sets instance and performs the full ad setup before
    /// the getter returns.
    /// </summary>
    public static AdsManager Instance
    {
        get
        {
            if (instance==null)
            {
                instance = new GameObject("AdsManager").AddComponent<AdsManager>();
            }
            return instance;

        }

    }
    private void Awake()
    {
        // A second AdsManager, such as one in a scene that is loaded again, is destroyed at once,
        // so only the first one owns the ad objects and event subscriptions.
        if (instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            // AdmobInitialize
            MobileAds.Initialize(AdmobAppId);
            //Banner----------
            //if simple at top
            if (Banner_Size == BannerSize.Simple && Banner_Position == BannerAt.Top)
            {
                Debug.Log("Simple top");
                ShowBannerAtTop();
            }
            //if simple at bottom
            else if (Banner_Size == BannerSize.Simple && Banner_Position == BannerAt.Bottom)
            {
                Debug.Log("Simple Bottom");
                ShowBannerAtBottom();
            }
            //if smart at top
            else if (Banner_Size == BannerSize.Smart && Banner_Position == BannerAt.Top)
            {
                Debug.Log("smart top");
                ShowSmartBannerAtTop();
            }
            //if smart at bottom
            else if (Banner_Size == BannerSize.Smart && Banner_Position == BannerAt.Bottom)
            {
                Debug.Log("smart Bottom");
                ShowSmartBannerAtBottom();
            }
            //InterstitalAds------------
            InitInterstitial();
           
            //Unity--------
            InitUnity();

            //Video-----

            rewardBasedVideo = RewardBasedVideoAd.Instance;
            // Handlers are attached before the first RequestRewardBasedVideo call, so events from
            // that load reach them; only the first instance reaches this code.
            rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
            rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
            rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
            RequestRewardBasedVideo();

            //Chart Boost
            Chartboost.cacheInterstitial(CBLocation.HomeScreen);
        }
    }
    //Banner Ads methods
    public void InitSmartBannerAtTop()
    {
        // Each Init*Banner method replaces AdmobBanner with a new view and starts loading it; the
        // matching Show* wrapper calls Show right away without waiting for the load to finish.
        AdmobBanner = new BannerView(BannerAdId, AdSize.SmartBanner, AdPosition.Top);
        AdRequest AdmobRequest = new AdRequest.Builder().Build();
        AdmobBanner.LoadAd(AdmobRequest);
    }
    public void InitSmartBannerAtBottom()
    {
        AdmobBanner = new BannerView(BannerAdId, AdSize.SmartBanner, AdPosition.Bottom);
        AdRequest AdmobRequest = new AdRequest.Builder().Build();
        AdmobBanner.LoadAd(AdmobRequest);
    }
    public void InitBannerAtTop()
    {
        // Unlike the other three variants, the simple top banner is anchored at TopLeft rather
        // than Top.
        AdmobBanner = new BannerView(BannerAdId, AdSize.Banner, AdPosition.TopLeft);
        AdRequest AdmobRequest = new AdRequest.Builder().Build();
        AdmobBanner.LoadAd(AdmobRequest);
    }
    public void InitBannerAtBottom()
    {
        AdmobBanner = new BannerView(BannerAdId, AdSize.Banner, AdPosition.Bottom);
        AdRequest AdmobRequest = new AdRequest.Builder().Build();
        AdmobBanner.LoadAd(AdmobRequest);
    }

    public void ShowSmartBannerAtTop()
    {
        InitSmartBannerAtTop();
        AdmobBanner.Show();
    }
    public void ShowSmartBannerAtBottom()
    {
        InitSmartBannerAtBottom();
        AdmobBanner.Show(); 
    }
    public void ShowBannerAtTop()
    {
        InitBannerAtTop();
        AdmobBanner.Show();
    }
    public void ShowBannerAtBottom()
    {
        InitBannerAtBottom();
        AdmobBanner.Show();
    }
    public void HideBanner()
    {
        AdmobBanner.Hide();
    }

    //Admob  Interstitial Ads
    public void InitInterstitial()
    {
        // Replaces the interstitial with a new one and starts loading it; the show methods call
        // this after destroying an ad that had not loaded, so a later attempt can succeed.
        AdmobInterstitial = new InterstitialAd(InterstitialAdId);
        AdRequest AdmobRequest = new AdRequest.Builder().Build();
        AdmobInterstitial.LoadAd(AdmobRequest);
    }

    public void ShowInterstitial()
    {

        // Fallback order: the AdMob interstitial if it is loaded; otherwise Chartboost if it has a
        // cached ad, re-caching it after showing; otherwise Unity Ads, but only in the scene named
        // Play.
        if (AdmobInterstitial.IsLoaded())
        {
            AdmobInterstitial.Show();
        }
        else
        {
            if (Chartboost.hasInterstitial(CBLocation.HomeScreen))
            {
                Chartboost.showInterstitial(CBLocation.HomeScreen);
                Chartboost.cacheInterstitial(CBLocation.HomeScreen);
            }
            else if (SceneManager.GetActiveScene().name == "Play")
            {
                Advertisement.Show();
            }

            // Every path where AdMob was not loaded ends by destroying and recreating its
            // interstitial.
            AdmobInterstitial.Destroy();
            InitInterstitial();
        }
    }



    //Admob Video Ads
    void RequestRewardBasedVideo()
    {
        // Loads through the shared rewarded video instance with RewardedVideoId; this runs at
        // start-up and again each time a show is attempted before a load has finished.
        AdRequest AdmobRequest = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(AdmobRequest, RewardedVideoId);
    }

   
    public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {
    }

    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {

    }

    public event System.EventHandler<System.EventArgs> OnAdLoaded;

    public event System.EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

    public event System.EventHandler<System.EventArgs> OnAdOpening;

    public event System.EventHandler<System.EventArgs> OnAdStarted;

    public event System.EventHandler<System.EventArgs> OnAdClosed;

    public event System.EventHandler<Reward> OnAdRewarded;

    public event System.EventHandler<System.EventArgs> OnAdLeavingApplication;
    public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
    {
    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
    {
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {

    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // Of the rewarded video handlers, only this one acts; it logs the amount and type the SDK
        // reports.
        print("User rewarded with: " + args.Amount + " " + args.Type);
    }
    public void ShowRewardedVideoAd()
    {
        
        // When no AdMob video is loaded, a new load is requested and ShowUnityAd runs straight
        // away, so the player gets a non-rewarded ad from the fallback chain instead.
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();

        }
        else
        {
            RequestRewardBasedVideo();
            ShowUnityAd();

        }
    }


    //Unity Ads

    public void InitUnity()
    {
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize(UnityAdId);
        }

    }
    public void ShowUnityAd()
    {

        // Fallback order here is Unity Ads, then Chartboost, then the AdMob interstitial;
        // Chartboost is re-cached on both branches.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            if (Chartboost.hasInterstitial(CBLocation.HomeScreen))
            {
                Chartboost.showInterstitial(CBLocation.HomeScreen);
                Chartboost.cacheInterstitial(CBLocation.HomeScreen);
            }
            else
            {
                //Check Chartboost
                Chartboost.cacheInterstitial(CBLocation.HomeScreen);

                if (AdmobInterstitial.IsLoaded())
                {
                    AdmobInterstitial.Show();
                }
            }
            // Initialisation is re-checked each time Unity Ads was not ready; InitUnity does
            // nothing if the SDK is already initialised.
            InitUnity();

        }
    }

    public void ShowUnityRewardedAd()
    {
        ShowOptions options = new ShowOptions
        {
            resultCallback = HandleShowResult
        };
        // Shows the Unity Ads placement named rewardedVideo and reports the outcome to
        // HandleShowResult.
        Advertisement.Show("rewardedVideo", options);
    }
    

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                // A failed show moves on to the AdMob rewarded path, which can itself fall back to
                // ShowUnityAd; Finished and Skipped only log.
                ShowRewardedVideoAd();

                break;
        }
    }



    //Chart Boost

    public void ShowChartBoostInterstitial()
    {
        
        // Tries Chartboost first, then AdMob, then Unity Ads; Chartboost is re-cached on every
        // path, and an AdMob interstitial that had not loaded is destroyed and reloaded.
        if (Chartboost.hasInterstitial(CBLocation.HomeScreen))
        {
            Chartboost.showInterstitial(CBLocation.HomeScreen);
            Chartboost.cacheInterstitial(CBLocation.HomeScreen);
        }
        else
        {
            Chartboost.cacheInterstitial(CBLocation.HomeScreen);

            if (AdmobInterstitial.IsLoaded())
            {
                AdmobInterstitial.Show();
            }
            else
            {
                if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                }
                AdmobInterstitial.Destroy();
                InitInterstitial();
               
            }
        }
    }
  
}
