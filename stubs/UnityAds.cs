// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that can't be had here: an ad
// is ready and a shown ad ends Finished, unless a test sets `ready` or `result` otherwise.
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
        public static bool ready = true;
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady(string placementId = null) { return ready; }

        public static void Show(string placementId = null, ShowOptions options = null)
        {
            Debug.Log("Advertisement.Show " + (placementId ?? "video") + ": " + result);
            if (options != null && options.resultCallback != null) options.resultCallback(result);
        }
    }
}
