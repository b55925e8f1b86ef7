namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Describes the gender of an user.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Identifies unknown gender.
        /// </summary>
        Unknown,

        /// <summary>
        /// Identifies male gender.
        /// </summary>
        Male,

        /// <summary>
        /// Identifies female gender.
        /// </summary>
        Female,
    }
}
