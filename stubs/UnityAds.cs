// Stand-in for Unity Ads (namespace UnityEngine.Advertisements): no ad network; showing an ad prints
// its placement and hands the viewer's result on. Only what src/ calls.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>
        /// What the viewer does with each ad shown; a test may set it.
        /// </summary>
        public static ShowResult viewerResult = ShowResult.Finished;

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId)
        {
            isInitialized = !string.IsNullOrEmpty(gameId);
        }

        public static void Initialize(string gameId, bool testMode)
        {
            Initialize(gameId);
        }

        public static bool IsReady()
        {
            return isInitialized;
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized;
        }

        public static void Show()
        {
            Show("video", new ShowOptions());
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("Unity Ads: " + placementId);
            if (showOptions.resultCallback != null)
                showOptions.resultCallback(viewerResult);
        }
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }
}
