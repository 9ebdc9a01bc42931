using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// Assets are looked up by string key. GetAvailableAssetNames lists the keys that
    /// GetImageByteArray and GetText accept.
    /// </summary>
    internal interface ICustomNativeTemplateClient
    {
        // Gets the Id for this native ad, also known as the template Id.
        string GetTemplateId();

        // Returns a byte array containing the bytes of the image asset.
        byte[] GetImageByteArray(string key);

        // Returns a list of all available images and text assets of this native ad.
        List<string> GetAvailableAssetNames();

        // Returns the text String corresponding to the key value.
        string GetText(string key);

        // Performs a click on the native ad.
        void PerformClick(string assetName);

        // Records an impression for this native ad.
        void RecordImpression();
    }
}
