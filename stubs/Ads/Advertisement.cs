// Stands in for the video ads SDK (UnityEngine.Advertisements): a rewarded video is ready while the
// network is reachable, unless a test sets NoFill, and showing it reports that it was watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>
        /// Set by tests: no video is available.
        /// </summary>
        internal static bool NoFill;

        public static bool IsReady()
        {
            return !NoFill && Application.internetReachability != NetworkReachability.NotReachable;
        }

        public static void Show(ShowOptions options)
        {
            ShowResult result = ShowResult.Failed;
            if (IsReady())
            {
                Debug.Log("[Ads] rewarded video shown");
                result = ShowResult.Finished;
            }
            else
            {
                Debug.Log("[Ads] no video to show");
            }
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(result);
            }
        }
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }
}
