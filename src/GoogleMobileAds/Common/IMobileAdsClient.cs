namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// The common startup call that each platform client implements.
    /// </summary>
    public interface IMobileAdsClient
    {
        // Initializes the app. An app ID is required when using AdMob.
        void Initialize(string appId);
    }
}
