/*
 * Declares values used across the ads API, including the preset screen anchors that AdPosition
 * offers for placing ad views.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }

    public enum NativeAdType
    {
        CustomTemplate
    }

    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
