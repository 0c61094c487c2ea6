// Stand-in for the Unity Ads service: an ad "plays" as a printed line and finishes once the
// service is initialized; before that it fails. No real ads.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        internal static bool initialized;

        public static void Initialize(string gameId)
        {
            initialized = true;
            Console.WriteLine("Ads: initialized for " + gameId);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine(initialized ? "Ads: playing " + placementId : "Ads: not initialized");
            options.resultCallback(initialized ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
