/*
 * Gender values an ad request can carry; unityAdManager sends Male.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female,
    }
}
