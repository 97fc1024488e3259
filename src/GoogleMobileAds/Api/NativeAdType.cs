#if UNITY_ANDROID || UNITY_IOS

using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    }
}

#endif
