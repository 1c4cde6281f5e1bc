/*
 * Contract for starting the ads SDK with an app ID.
 */
using UnityEngine.Events;

namespace GoogleMobileAds.Common
{
    public interface IMobileAdsClient
    {
        void Initialize(string appId);
    }
}
