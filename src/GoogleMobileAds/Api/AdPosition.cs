namespace GoogleMobileAds.Api {
    /// <summary>
    /// Specifies the position of an AdView when it is displayed on screen.
    /// </summary>
    public enum AdPosition {
      /// <summary>
      /// Positions an AdView at the top and centers it horizontally.
      /// </summary>
      Top,

      /// <summary>
      /// Positions an AdView at the bottom and centers it horizontally.
      /// </summary>
      Bottom,

      /// <summary>
      /// Positions an AdView at the top-left of the screen.
      /// </summary>
      TopLeft,

      /// <summary>
      /// Positions an AdView at the top-right of the screen.
      /// </summary>
      TopRight,

      /// <summary>
      /// Positions an AdView at the bottom-left of the screen.
      /// </summary>
      BottomLeft,

      /// <summary>
      /// Positions an AdView at the bottom-right of the screen.
      /// </summary>
      BottomRight,
    }
}
