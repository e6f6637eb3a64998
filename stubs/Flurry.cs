// Stand-in for the Flurry analytics plug-in (KHD), which can't be had here: nothing is sent.
// It prints the session it starts and each event with the session it went to.
using System;

namespace KHD
{
    public class FlurryAnalytics
    {
        string session;

        public static FlurryAnalytics Instance { get; private set; } = new FlurryAnalytics();

        public void SetDebugLogEnabled(bool enabled)
        {
        }

        public void StartSession(string androidApiKey, string iosApiKey, bool sendErrorsToFlurry)
        {
            session = androidApiKey;
            Console.WriteLine("Flurry: session started " + session);
        }

        public void LogEvent(string eventName)
        {
            Console.WriteLine("Flurry: event " + eventName + " in session " + session);
        }

        internal static void Reset()
        {
            Instance = new FlurryAnalytics();
        }
    }
}
