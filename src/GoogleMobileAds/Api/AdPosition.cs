/*
 * Ad screen placement: pinned to the top or bottom edge.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom,
    }
}
