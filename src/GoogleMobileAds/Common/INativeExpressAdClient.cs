using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform Native Express backend. It has the same lifecycle events and show/hide/destroy
    /// pattern as the banner.
    /// </summary>
    public interface INativeExpressAdClient
    {
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Placed at a preset AdPosition.
        /// </summary>
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Placed at explicit x and y instead of a preset position.
        /// </summary>
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        /// <summary>
        /// Loads a new ad.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows the Native Express Ad view on the UI.
        /// </summary>
        void ShowNativeExpressAdView();

        /// <summary>
        /// Hides the Native Express Ad view on the UI.
        /// </summary>
        void HideNativeExpressAdView();

        /// <summary>
        /// Destroys the Native Express Ad view.
        /// </summary>
        void DestroyNativeExpressAdView();
    }
}
