namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform-side client behind the ads API. Only the 0.0 to 1.0 volume range is described here;
    /// the interface itself enforces nothing.
    /// </summary>
    public interface IMobileAdsClient
    {
        // 摘要:
        //     Initializes the client with the specified app ID.
        //
        // 引数:
        //   appId:
        //     The application ID.
        void Initialize(string appId);

        // 摘要:
        //     Sets the client's volume in the range [0.0, 1.0], where 0.0 indicates silence, and
        //     1.0 indicates full volume.
        //
        // 引数:
        //   volume:
        //     The volume to set.
        void SetApplicationVolume(float volume);

        // 摘要:
        //     Sets whether the client is muted.
        //
        // 引数:
        //   muted:
        //     Whether the client is muted.
        void SetApplicationMuted(bool muted);

        // 摘要:
        //     Sets whether the client should pause on application background.
        //
        // 引数:
        //   pause:
        //     Whether to pause on application background.
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
