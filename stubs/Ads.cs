// Stand-in for the ad plug-in's GoogleMobileAds.Api types: not the plug-in. No ad network is reachable here,
// so no ad is ever loaded, IsLoaded() is false and nothing is shown.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        /// <summary>Counts of the calls, so that they can be read back (stand-in only).</summary>
        public static int requests, checks, shown;
        public readonly string adUnitId;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) => requests++;
        public bool IsLoaded()
        {
            checks++;
            return false;
        }
        public void Show() => shown++;
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs { }
}
