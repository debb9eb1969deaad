namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the location a banner ad will be shown on the screen.
    /// </summary>
    public enum AdPosition
    {
        Top,
        Bottom
    }

    /// <summary>
    /// Represents the user's gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is first, so it is the default value (0).
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
