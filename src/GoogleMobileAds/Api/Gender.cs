namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        /// <summary>
        /// Unknown is first, so it is 0 and the default value.
        /// </summary>
        Unknown,
        Male,
        Female,
    }
}
