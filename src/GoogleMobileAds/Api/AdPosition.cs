namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Declaration order fixes the integer values, with Top as 0, so reordering changes any value
    /// passed or stored as an int.
    /// </summary>
    public enum AdPosition
    {
        // 摘要:
        //     Aligned to the top while centered horizontally.
        Top,
        // 摘要:
        //     Aligned to the bottom while centered horizontally.
        Bottom,
        // 摘要:
        //     Aligned to the top and left.
        TopLeft,
        // 摘要:
        //     Aligned to the top and right.
        TopRight,
        // 摘要:
        //     Aligned to the bottom and left.
        BottomLeft,
        // 摘要:
        //     Aligned to the bottom and right.
        BottomRight,
        // 摘要:
        //     Aligned to the center both vertically and horizontally.
        Center
    }
}
