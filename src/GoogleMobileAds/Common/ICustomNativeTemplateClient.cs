#region
using System.Collections.Generic;
#endregion

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Assets are looked up by name. GetAvailableAssetNames lists the keys that GetText and
    /// GetImageByteArray accept.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        // Gets the template ID.
        string GetTemplateId();

        // Gets the image given the asset name.
        byte[] GetImageByteArray(string key);

        // Gets available assets by name.
        List<string> GetAvailableAssetNames();

        // Gets the string value given the asset name.
        string GetText(string key);

        // Programmatically perform a click.
        void PerformClick(string assetName);

        // Records an impression.
        void RecordImpression();
    }
}
