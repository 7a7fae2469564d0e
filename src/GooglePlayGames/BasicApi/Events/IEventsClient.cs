using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>Api for accessing <code>Event</code>s.</summary>
    public interface IEventsClient
    {
        /// <remarks>
        /// Coroutine method to fetch all of the <code>Event</code> for the currently
        /// authenticated player. Coroutine will synchronously fetch from the server if it
        /// thinks changes occurred.  Otherwise coroutine will return immediately with the
        /// cached data (eventually consistent)
        /// </remarks>
        /// <param name="source">Whether to return cached data, or to fetch from the network.</param>
        /// <param name="callback">
        /// The callback which contains the response status (should be success first) in addition
        /// to the list of events.
        /// </param>
        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        /// <remarks>
        /// Coroutine method to fetch a specific <code>Event</code> for the currently
        /// authenticated player.
        /// </remarks>
        /// <param name="source">Whether to return cached data, or to fetch from the network.</param>
        /// <param name="eventId">Event id.</param>
        /// <param name="callback">
        /// The callback which contains the response status (should be success first) in addition
        /// to the <code>Event</code>.
        /// </param>
        void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

        /// <remarks>
        /// Increments the given event by the given number of steps on a local device.  In
        /// the cloud this will be reflected only when the device is back online.  Will not
        /// have any effect if the event does not exist.
        /// </remarks>
        /// <param name="eventId">Event id to increment the step count.</param>
        /// <param name="stepsToIncrement">Amount to increment by.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
