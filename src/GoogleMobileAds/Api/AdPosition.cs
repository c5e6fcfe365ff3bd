namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Screen anchor for a banner; the numeric values are fixed explicitly, so reordering the names
    /// does not change them.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Values for positioning ads at the Top center of the screen.
        /// </summary>
        Top = 0,

        /// <summary>
        /// Values for positioning ads at the Bottom center of the screen.
        /// </summary>
        Bottom = 1,

        /// <summary>
        /// Values for positioning ads at the Top left of the screen.
        /// </summary>
        TopLeft = 2,

        /// <summary>
        /// Values for positioning ads at the Top right of the screen.
        /// </summary>
        TopRight = 3,

        /// <summary>
        /// Values for positioning ads at the Bottom left of the screen.
        /// </summary>
        BottomLeft = 4,

        /// <summary>
        /// Values for positioning ads at the Bottom right of the screen.
        /// </summary>
        BottomRight = 5
    }
}
