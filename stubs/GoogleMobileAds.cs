// Stand-in for the Google Mobile Ads SDK (AdMob): an ad service, not rebuilt. A request fills at
// once while Fill is on (only a test switches it off), a show prints what was shown and uses the ad
// up, and the rewarded video raises its events in order.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static bool Fill = true;

        public static void Initialize(string appId)
        {
            Console.WriteLine("AdMob: initialised for " + appId);
        }

        public static void Reset()
        {
            Fill = true;
            RewardBasedVideoAd.Instance = new RewardBasedVideoAd();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("Banner");
        public static readonly AdSize SmartBanner = new AdSize("SmartBanner");
        readonly string name;

        AdSize(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public enum AdPosition { Top, Bottom, TopLeft }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class BannerView
    {
        readonly AdSize size;
        readonly AdPosition position;
        bool loaded;

        /// <summary>
        /// This stub ignores the ad unit id, and LoadAd fills at once from MobileAds.Fill. The real
        /// SDK requests an ad for that unit over the network and reports the result later.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition adPosition)
        {
            size = adSize;
            position = adPosition;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = MobileAds.Fill;
        }

        public void Show()
        {
            Console.WriteLine(loaded ? "AdMob: banner " + size + " shown at " + position : "AdMob: no banner to show");
        }

        public void Hide()
        {
            Console.WriteLine("AdMob: banner hidden");
        }
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = MobileAds.Fill;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (loaded)
            {
                loaded = false;
                Console.WriteLine("AdMob: interstitial shown");
            }
        }

        public void Destroy()
        {
            loaded = false;
        }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd();
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = MobileAds.Fill;
            if (loaded)
            {
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
            }
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Console.WriteLine("AdMob: rewarded video shown");
            // In this stub the four events fire in a row inside Show. In the real SDK they arrive
            // later, as the video opens, plays, rewards and closes.
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
