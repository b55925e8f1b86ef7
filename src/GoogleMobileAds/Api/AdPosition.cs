namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Describes the position of an ad on screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Identifies top position.
        /// </summary>
        Top,

        /// <summary>
        /// Identifies bottom position.
        /// </summary>
        Bottom,

        /// <summary>
        /// Identifies top-left position.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Identifies top-right position.
        /// </summary>
        TopRight,

        /// <summary>
        /// Identifies bottom-left position.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Identifies bottom-right position.
        /// </summary>
        BottomRight,

        /// <summary>
        /// Identifies center position.
        /// </summary>
        Center,
    }
}
