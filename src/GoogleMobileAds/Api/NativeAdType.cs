using UnityEngine;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Defines supported native ad types. On Android and iOS, we support
	/// native content ads, native app install ads, and custom native ads.
	/// On Unity we only support custom native ads for now. These enum
	/// values are nevertheless defined to make our API consistent with
	/// other platforms in the future.
	/// </summary>
	public enum NativeAdType
	{
		/// <summary>
		/// Custom native ad.
		/// </summary>
		CustomTemplate,
	}
}
