// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements), which can't be had here: no ad is served.
// With fill on at Initialize, every placement is ready; a shown placement is used up, and
// a rewarded show completes at once with ShowResult.Finished.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>Set by the host: whether this network has ads to serve.</summary>
        public static bool fill;
        static bool loaded;
        static readonly HashSet<string> shown = new HashSet<string>();

        public static bool isSupported => true;

        public static void Initialize(string gameId, bool testMode)
        {
            loaded = fill;
            shown.Clear();
            Console.WriteLine("Unity Ads: initialized " + gameId);
        }

        public static bool IsReady(string placementId)
        {
            return loaded && !shown.Contains(placementId);
        }

        public static void Show(string placementId)
        {
            Show(placementId, null);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            bool ready = IsReady(placementId);
            if (ready)
            {
                shown.Add(placementId);
                Console.WriteLine("Unity Ads: shows " + placementId);
            }
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(ready ? ShowResult.Finished : ShowResult.Failed);
            }
        }

        internal static void Reset()
        {
            fill = loaded = false;
            shown.Clear();
        }
    }
}
