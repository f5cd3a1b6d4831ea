namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Values for specifying the user's gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is first, so a default Gender value means unspecified.
        /// </summary>
        Unknown,
        Male,
        Female,
    }
}
