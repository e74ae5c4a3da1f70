/*
 * Declares what an ad loader implements: LoadAd starts a request, and the result arrives through
 * either the failure event or the custom native template event.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Loads a new ad.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
