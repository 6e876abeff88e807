namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        /// <summary>
        /// CustomTemplate is the only member, so its underlying value is 0.
        /// </summary>
        CustomTemplate,
    }
}
