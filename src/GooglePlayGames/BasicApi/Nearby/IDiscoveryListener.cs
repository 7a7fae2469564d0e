namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Listens for discovery events from Nearby Connections.  Games developers are expected
    /// to implement this interface if they intend to use the Nearby adapter.
    /// </summary>
    public interface IDiscoveryListener
    {
        /// <summary>
        /// Called when a remote endpoint is (re)discovered.  Will be called each time a new endpoint
        /// is found as well as each time an existing endpoint comes back into range.  Games can either
        /// auto connect to some or all of these endpoints, or inform the user that these
        /// endpoints are available.
        /// </summary>
        /// <param name="discoveredEndpoint">The endpoint found.</param>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <param name="lostEndpointId">The ID of the endpoint that was lost .</param>
        void OnEndpointLost(string lostEndpointId);
    }
}
