// Stand-in for the Unity Ads service (UnityEngine.Advertisements), which can't be had here: ready once
// initialized, and a rewarded video reports at once that it was watched to the end.
using System;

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
        static bool initialized;
        /// <summary>
        /// What a shown video reports; a test sets another result to take the skipped-video path.
        /// </summary>
        public static ShowResult result = ShowResult.Finished;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
        }

        public static bool IsReady()
        {
            return initialized;
        }

        public static void Show()
        {
            Console.WriteLine("Showing video ad");
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Showing video ad " + placementId);
            options.resultCallback(result);
        }
    }
}
