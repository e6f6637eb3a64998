// Stand-in for the AdColony SDK (AdColony), which can't be had here: no ad is served.
// Configure answers on the next frame, with a zone for each id when fill is on and none when it is
// off. With fill on a request loads an ad for its zone at once; ShowAd uses it up, raising OnOpened,
// OnRewardGranted for an ad requested with the rewarded pre and post popups, then OnClosed.
using System;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable CS0414 // OnExpiring: ads don't expire here

namespace AdColony
{
    public class AppOptions
    {
    }

    public class AdOptions
    {
        public bool ShowPrePopup;
        public bool ShowPostPopup;
    }

    public class Zone
    {
    }

    public class InterstitialAd
    {
        public string ZoneId;
        internal bool rewarded;
        internal bool shown;
    }

    public static class Ads
    {
        /// <summary>Set by the host: whether this network has ads to serve.</summary>
        public static bool fill;

        public static event Action<List<Zone>> OnConfigurationCompleted;
        public static event Action<InterstitialAd> OnRequestInterstitial;
        public static event Action<string> OnRequestInterstitialFailedWithZone;
        public static event Action<InterstitialAd> OnOpened;
        public static event Action<InterstitialAd> OnClosed;
        public static event Action<InterstitialAd> OnExpiring;
        public static event Action<string, bool, string, int> OnRewardGranted;

        public static void Configure(string appId, AppOptions options, string[] zoneIds)
        {
            Console.WriteLine("AdColony: configured " + appId);
            List<Zone> zones = fill ? zoneIds.Select(id => new Zone()).ToList() : new List<Zone>();
            UnityEngine.Engine.Later(() =>
            {
                if (OnConfigurationCompleted != null)
                {
                    OnConfigurationCompleted(zones);
                }
            });
        }

        public static void RequestInterstitialAd(string zoneId, AdOptions adOptions)
        {
            if (!fill)
            {
                OnRequestInterstitialFailedWithZone?.Invoke(zoneId);
                return;
            }
            bool rewarded = adOptions != null && adOptions.ShowPrePopup && adOptions.ShowPostPopup;
            OnRequestInterstitial?.Invoke(new InterstitialAd { ZoneId = zoneId, rewarded = rewarded });
        }

        public static void ShowAd(InterstitialAd ad)
        {
            if (ad == null || ad.shown)
            {
                return;
            }
            ad.shown = true;
            Console.WriteLine("AdColony: shows ad of zone " + ad.ZoneId);
            if (OnOpened != null)
            {
                OnOpened(ad);
            }
            if (ad.rewarded && OnRewardGranted != null)
            {
                OnRewardGranted(ad.ZoneId, true, "reward", 1);
            }
            if (OnClosed != null)
            {
                OnClosed(ad);
            }
        }

        // The manager never removes its handlers, so they go here.
        internal static void Reset()
        {
            fill = false;
            OnConfigurationCompleted = null;
            OnRequestInterstitial = null;
            OnRequestInterstitialFailedWithZone = null;
            OnOpened = null;
            OnClosed = null;
            OnExpiring = null;
            OnRewardGranted = null;
        }
    }
}
