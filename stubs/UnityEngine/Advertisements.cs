/*
 * Stand-in for the video-ad service (UnityEngine.Advertisements). No ad server is reachable here:
 * a video is always ready, "plays" as a line in the log and finishes at once.
 */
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
        public static bool IsReady() => true;

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("[video ad] " + placementId + " played");
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
