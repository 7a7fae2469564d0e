namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// A callback interface used to instantiate a <seealso cref="ResultCallback callback"/> that
    /// provides results back to applications.
    /// </summary>
    /// @param <R>
    ///            the <seealso cref="Result"/> type associated with the callback. </param>
    public interface ResultCallback<R> where R : Result
    {
        /// <summary>
        /// Called when the result was provided (possibly nonblocking).
        /// </summary>
        void onResult(R arg_Result_1);
    }
}
