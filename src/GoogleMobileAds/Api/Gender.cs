/*
 * Three gender values, with Unknown first so that it is the default zero value.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Indicates a user's gender. This is used to enable ad personalization
    /// when using interest-based ad targeting.
    /// </summary>
    public enum Gender
    {
        Unknown,
        
        Male,

        Female,
    }
}
