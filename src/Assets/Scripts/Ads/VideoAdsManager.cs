using UnityEngine;
using UnityEngine.Advertisements;

namespace Assets.Scripts.Ads
{
    /// <summary>
    /// Shows rewarded video ads and reports how each one ended. Lives in the Init scene and is
    /// kept across scene loads; later copies destroy themselves.
    /// </summary>
    internal class VideoAdsManager : MonoBehaviour
    {
        public static VideoAdsManager Instance { get; private set; }

        public void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else if (Instance != this)
            {
                Destroy(gameObject);
            }
        }

        public bool IsAdReady()
        {
            return Advertisement.IsReady();
        }

        /// <summary>
        /// The callback, if any, gets Finished only for an ad watched to the end.
        /// </summary>
        public void ShowAd(VideoWatchCallBack callBack)
        {
            Advertisement.Show(new ShowOptions
            {
                resultCallback = result =>
                {
                    if (callBack != null)
                    {
                        callBack(ToVideoWatchResult(result));
                    }
                }
            });
        }

        private static VideoWatchResult ToVideoWatchResult(ShowResult showResult)
        {
            switch (showResult)
            {
                case ShowResult.Finished:
                    return VideoWatchResult.Finished;
                case ShowResult.Skipped:
                    return VideoWatchResult.Skipped;
                default:
                    return VideoWatchResult.Failed;
            }
        }
    }
}
