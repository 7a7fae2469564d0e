namespace GoogleMobileAds.Api
{
    /// <summary> Indicates the gender for targeting purposes. </summary>
    public enum Gender
    {
        /// <summary> Gender is unknown. </summary>
        Unknown,

        /// <summary> The user is male. </summary>
        Male,

        /// <summary> The user is female. </summary>
        Female,
    }
}
