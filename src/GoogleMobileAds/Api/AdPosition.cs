namespace GoogleMobileAds.Api
{
    // The positions available for attaching the ad.
    public enum AdPosition
    {
        /// <summary>
        /// The members after Top count up from it, so Bottom is 1 and BottomRight is 5.
        /// </summary>
        Top = 0,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
