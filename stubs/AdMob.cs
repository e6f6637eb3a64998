// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), which can't be had here: no ad is
// served. With fill on (AdRequest.fill), LoadAd loads the ad; a show uses it up and prints it, and a
// rewarded show raises OnAdRewarded at once.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        /// <summary>Set by the host: whether this network has ads to serve.</summary>
        public static bool fill;

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }

        internal static void Reset()
        {
            fill = false;
            RewardBasedVideoAd.Instance = new RewardBasedVideoAd();
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition
    {
        Top
    }

    public class Reward : EventArgs
    {
    }

    public class BannerView
    {
        readonly string adUnitId;
        bool loaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            // Loads at once from AdRequest.fill here, whereas the Google Mobile Ads SDK loads over
            // the network and reports the result through events.
            loaded = AdRequest.fill;
        }

        public void Show()
        {
            Console.WriteLine("AdMob: banner " + adUnitId + " shown" + (loaded ? "" : " (no ad loaded)"));
        }

        public void Hide()
        {
            Console.WriteLine("AdMob: banner " + adUnitId + " hidden");
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = AdRequest.fill;
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (loaded)
            {
                loaded = false;
                Console.WriteLine("AdMob: shows interstitial " + adUnitId);
            }
        }
    }

    public class RewardBasedVideoAd
    {
        string adUnitId;
        bool loaded;

        public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            loaded = AdRequest.fill;
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (loaded)
            {
                loaded = false;
                Console.WriteLine("AdMob: shows rewarded video " + adUnitId);
                if (OnAdRewarded != null)
                {
                    // Rewarded at once here, whereas the SDK grants the reward only after the
                    // video has been watched.
                    OnAdRewarded(this, new Reward());
                }
            }
        }
    }
}
