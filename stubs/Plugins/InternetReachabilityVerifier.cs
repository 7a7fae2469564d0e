// Stands in for the reachability plugin's InternetReachabilityVerifier: a scene singleton whose status
// follows Application.internetReachability (verified when reachable, offline when not).
using UnityEngine;

public class InternetReachabilityVerifier : MonoBehaviour
{
    public enum Status
    {
        Offline,
        PendingVerification,
        NetVerified
    }

    public static InternetReachabilityVerifier Instance { get; private set; }

    public Status status
    {
        get
        {
            return Application.internetReachability == NetworkReachability.NotReachable
                ? Status.Offline
                : Status.NetVerified;
        }
    }

    private void Awake()
    {
        Instance = this;
    }
}
