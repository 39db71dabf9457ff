namespace GoogleMobileAds.Api
{
    /// <summary>
    /// With a single member, CustomTemplate is also the zero default of this type.
    /// </summary>
    public enum NativeAdType
    {
        // 摘要:
        //     Creatives composed of any combination of assets defined by a native template.
        CustomTemplate
    }
}
