namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the ad position along the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Places the ad along the top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// Places the ad along the bottom of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// Places the ad along the top left side of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Places the ad along the top right side of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// Places the ad along the bottom left side of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Places the ad along the bottom right side of the screen.
        /// </summary>
        BottomRight,

        /// <summary>
        /// Place the ad at the center of the screen
        /// </summary>
        Center,
    }
}
