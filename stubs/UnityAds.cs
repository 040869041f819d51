// Stand-in for Unity Ads, an ad service that is not rebuilt: which placements are ready is set by
// the host (the example or a test), and a shown video is only written to the console.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>Host: the ids of the placements that have a video ready.</summary>
        public static readonly HashSet<string> ready = new HashSet<string>();

        public static bool IsReady(string placementId) { return ready.Contains(placementId); }

        public static bool IsReady() { return ready.Count > 0; }

        public static void Show()
        {
            Debug.Log("[Unity Ads] video shown");
        }

        /// <summary>Reports Finished when the placement is ready, else Failed.</summary>
        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed;
            if (result == ShowResult.Finished)
                Debug.Log("[Unity Ads] video shown: " + placementId);
            options.resultCallback(result);
        }
    }
}
