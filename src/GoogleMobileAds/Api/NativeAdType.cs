namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Native ad Types passed to AdLoader.Builder constructors.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Native ad with custom template
        /// </summary>
        CustomTemplate
    }
}
