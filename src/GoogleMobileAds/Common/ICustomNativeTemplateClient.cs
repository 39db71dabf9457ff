using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Assets are addressed by string key. GetAvailableAssetNames lists the names these calls take,
    /// and image assets come back as raw bytes for the caller to decode.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        // 摘要:
        //     Gets the template id associated with this native template ad client.
        //
        // 戻り値:
        //     The template id.
        string GetTemplateId();

        // 摘要:
        //     Gets the image asset associated with the given key in byte array.
        //
        // 戻り値:
        //     The image in byte array.
        byte[] GetImageByteArray(string key);

        // 摘要:
        //     Gets the names of all the available assets.
        //
        // 戻り値:
        //     The available asset names.
        List<string> GetAvailableAssetNames();

        // 摘要:
        //     Gets the string asset associated with the given key.
        //
        // 戻り値:
        //     The string asset.
        string GetText(string key);

        // 摘要:
        //     Perform the click action on the given asset.
        void PerformClick(string assetName);

        // 摘要:
        //     Records the impressions.
        void RecordImpression();
    }
}
