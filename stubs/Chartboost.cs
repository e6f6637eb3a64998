// Stand-in for the Chartboost SDK (ChartboostSDK), which can't be had here: no ad is served.
// With fill on, caching a location makes its ad ready; with fill off the didFailToLoad event is
// raised. A show uses the ad up, caches the location again under auto-cache, and a rewarded show
// completes at once.
using System;
using System.Collections.Generic;

#pragma warning disable CS0067 // events the manager listens to that no stand-in call raises

namespace ChartboostSDK
{
    public enum CBImpressionError
    {
        NoAdFound
    }

    public enum CBClickError
    {
        Internal
    }

    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        public static readonly CBLocation GameScreen = new CBLocation("GameScreen");
        readonly string name;

        CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString() => name;
    }

    public static class Chartboost
    {
        /// <summary>Set by the host: whether this network has ads to serve.</summary>
        public static bool fill;
        static bool autoCache;
        static readonly HashSet<CBLocation> interstitials = new HashSet<CBLocation>();
        static readonly HashSet<CBLocation> rewardedVideos = new HashSet<CBLocation>();

        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action<bool> didInitialize;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Action<CBLocation> didDismissInterstitial;
        public static event Action<CBLocation> didCloseInterstitial;
        public static event Action<CBLocation> didClickInterstitial;
        public static event Action<CBLocation> didCacheInterstitial;
        public static event Action<CBLocation> didDisplayInterstitial;
        public static event Action<CBLocation, CBClickError> didFailToRecordClick;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
        public static event Action<CBLocation> didDismissRewardedVideo;
        public static event Action<CBLocation> didCloseRewardedVideo;
        public static event Action<CBLocation> didClickRewardedVideo;
        public static event Action<CBLocation> didCacheRewardedVideo;
        public static event Action<CBLocation> didDisplayRewardedVideo;
        public static event Action<CBLocation> didCacheInPlay;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInPlay;
        public static event Action didPauseClickForConfirmation;
        public static event Action<CBLocation> willDisplayVideo;

        /// <summary>
        /// This stub only prints and starts no SDK session, so nothing is set up between this call
        /// and the cache calls that follow.
        /// </summary>
        public static void CreateWithAppId(string appId, string appSignature)
        {
            Console.WriteLine("Chartboost: created " + appId);
        }

        public static void setAutoCacheAds(bool autoCacheAds)
        {
            autoCache = autoCacheAds;
        }

        /// <summary>
        /// With fill on, the location becomes ready at once and didCacheInterstitial is not raised.
        /// The real SDK loads the ad over the network and reports the result through its delegates
        /// later. cacheRewardedVideo works the same way.
        /// </summary>
        public static void cacheInterstitial(CBLocation location)
        {
            if (fill)
            {
                interstitials.Add(location);
            }
            else if (didFailToLoadInterstitial != null)
            {
                didFailToLoadInterstitial(location, CBImpressionError.NoAdFound);
            }
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
            if (fill)
            {
                rewardedVideos.Add(location);
            }
            else if (didFailToLoadRewardedVideo != null)
            {
                didFailToLoadRewardedVideo(location, CBImpressionError.NoAdFound);
            }
        }

        public static bool hasInterstitial(CBLocation location) => interstitials.Contains(location);

        public static bool hasRewardedVideo(CBLocation location) => rewardedVideos.Contains(location);

        public static void showInterstitial(CBLocation location)
        {
            if (interstitials.Remove(location))
            {
                Console.WriteLine("Chartboost: shows interstitial at " + location);
                if (autoCache)
                {
                    cacheInterstitial(location);
                }
            }
        }

        public static void showRewardedVideo(CBLocation location)
        {
            if (rewardedVideos.Remove(location))
            {
                Console.WriteLine("Chartboost: shows rewarded video at " + location);
                if (didCompleteRewardedVideo != null)
                {
                    didCompleteRewardedVideo(location, 1);
                }
                if (autoCache)
                {
                    cacheRewardedVideo(location);
                }
            }
        }

        // Clears ready ads and fill; the manager's handlers leave with its OnDisable.
        internal static void Reset()
        {
            fill = autoCache = false;
            interstitials.Clear();
            rewardedVideos.Clear();
        }
    }
}
