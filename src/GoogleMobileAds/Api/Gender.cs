/*
 * Enumerates gender values, with Unknown as the zero default.
 */
namespace GoogleMobileAds.Api
{
    // Gender enum.
    public enum Gender
    {
        Unknown = 0,
        Male,
        Female
    }
}
