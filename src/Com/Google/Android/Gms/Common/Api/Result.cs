namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// Provides access to the result of a call. See <seealso cref="PendingResult"/> for an
    /// example.
    /// </summary>
    public interface Result
    {
        /// <returns> the <seealso cref="Status"/> of the result.
        /// </returns>
        Status getStatus();
    }
}
