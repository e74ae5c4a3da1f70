namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Native ad types supported by the Google Mobile Ads Native Express SDK.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// A template ad with app install asset and content asset.
        /// </summary>
        CustomTemplate
    }
}
