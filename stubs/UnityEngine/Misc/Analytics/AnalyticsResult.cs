// Stand-in for UnityEngine.Analytics.AnalyticsResult: the outcome of sending an event.
namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok,
        NotInitialized,
        AnalyticsDisabled
    }
}
