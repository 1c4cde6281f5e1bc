/*
 * Screen anchors at which a banner or native express view can be placed.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines the supported ad positions by the banner and native express ad view.
    /// </summary>
    public enum AdPosition
    {
        Top,

        Bottom,

        TopLeft,

        TopRight,

        BottomLeft,

        BottomRight,

        Center,
    }
}
