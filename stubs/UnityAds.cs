// Stand-in for Unity Ads (namespace UnityEngine.Advertisements): no ad network; showing an ad prints
// its placement and hands the viewer's result on; initialization finishes at the end of the frame
// (GameObject.Frame), not within Initialize. Only what src/ calls.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>
        /// What the viewer does with each ad shown; a test may set it.
        /// </summary>
        public static ShowResult viewerResult = ShowResult.Finished;

        static string startingGameId, gameId;

        /// <summary>
        /// True once the frame that called Initialize with a game id has ended.
        /// </summary>
        public static bool isInitialized
        {
            get { return !string.IsNullOrEmpty(gameId); }
        }

        public static void Initialize(string gameId)
        {
            startingGameId = gameId;
            Advertisement.gameId = null;
        }

        internal static void EndOfFrame()
        {
            gameId = startingGameId;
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
