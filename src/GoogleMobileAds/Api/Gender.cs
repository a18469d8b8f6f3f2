namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Constants used to represent the gender of a user.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Indicates the gender of a user is unknown.
        /// </summary>
        Unknown,

        /// <summary>
        /// Indicates a user is male.
        /// </summary>
        Male,

        /// <summary>
        /// Indicates a user is female.
        /// </summary>
        Female
    }
}
