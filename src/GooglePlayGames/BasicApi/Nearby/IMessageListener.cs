namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// A Message listener for Nearby Connections.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// Called when a message is received from a remote endpoint.
        /// </summary>
        /// <param name="remoteEndpointId">The ID of the endpoint that sent the message.</param>
        /// <param name="data">The actual data that was sent.</param>
        /// <param name="isReliableMessage">True if the data was sent reliably.</param>
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

        /// <summary>
        /// Called when a remote endpoint is disconnected.
        /// </summary>
        /// <param name="remoteEndpointId">The endpoint ID that was disconnected.</param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
