namespace Assets.Scripts.Common
{
    /// <summary>
    /// Base of the small data objects kept by BasicDataStorage.
    /// </summary>
    public abstract class BasicData
    {
        /// <summary>
        /// Runs after the data is loaded, so a subclass can fill in what an older save lacks.
        /// </summary>
        protected virtual void Validate()
        {
        }

        internal void ValidateLoaded()
        {
            Validate();
        }
    }
}
