#region
using System;
using GoogleMobileAds.Api;
#endregion

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform clients implement this. Results arrive through the two events, not from LoadAd.
    /// </summary>
    public interface IAdLoaderClient
    {
        // Occurs when an ad loader fails to load an ad.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Occurs when an ad loader loads a content ad with content in the
        // form of a custom template.
        event EventHandler<CustomNativeEventArgs>
            OnCustomNativeTemplateAdLoaded;

        // Loads an ad using the specified request.
        void LoadAd(AdRequest request);
    }
}
