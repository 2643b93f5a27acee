#region
#endregion

namespace GoogleMobileAds.Api
{
    // An enumeration of the various native ad types.
    public enum NativeAdType
    {
        // Custom Native Template ads.
        CustomTemplate
    }
}
