// Stand-in for the Leadbolt SDK (AppTrackerUnitySDK), which can't be had here: no ad is served.
// With fill on, loadModuleToCache makes a placement ready; loadModule shows it, uses it up and raises
// onModuleClosedEvent at once, with reward true only for the rewarded placement "video".
using System;
using System.Collections.Generic;

namespace AppTrackerUnitySDK
{
    public static class AppTrackerAndroid
    {
        const string rewardedPlacement = "video";

        /// <summary>Set by the host: whether this network has ads to serve.</summary>
        public static bool fill;
        static readonly HashSet<string> cached = new HashSet<string>();

        public static event Action<string, bool> onModuleClosedEvent;

        public static void startSession(string apiKey, bool registerPush)
        {
            Console.WriteLine("Leadbolt: session started " + apiKey);
        }

        public static void loadModuleToCache(string placement)
        {
            if (fill)
            {
                cached.Add(placement);
            }
        }

        public static bool isAdReady(string placement) => cached.Contains(placement);

        public static void loadModule(string placement)
        {
            if (cached.Remove(placement))
            {
                Console.WriteLine("Leadbolt: shows " + placement);
                if (onModuleClosedEvent != null)
                {
                    onModuleClosedEvent(placement, placement == rewardedPlacement);
                }
            }
        }

        internal static void Reset()
        {
            fill = false;
            cached.Clear();
            onModuleClosedEvent = null;
        }
    }
}
