/*
 * Callback signature that receives how a video viewing ended.
 */
namespace Assets.Scripts.Ads
{
    public delegate void VideoWatchCallBack(VideoWatchResult videoWatchResult);
}
