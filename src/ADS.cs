/*
 * Starts the ad SDK and, once it reports initialization, creates, colors black and shows a banner
 * at the bottom center.
 */
using UnityEngine;

public class ADS : MonoBehaviour
{
    private string bannerAdUnitId = "YOUR_BANNER_AD_UNIT_ID";

    private void Start()
    {
        // Subscribed before InitializeSdk runs, so the banner setup is already attached when
        // initialization completes.
        MaxSdkCallbacks.OnSdkInitializedEvent += sdkConfiguration =>
        {
            MaxSdk.CreateBanner(bannerAdUnitId, MaxSdkBase.BannerPosition.BottomCenter);
            MaxSdk.SetBannerBackgroundColor(bannerAdUnitId, Color.black);
            MaxSdk.ShowBanner(bannerAdUnitId);
        };
        MaxSdk.SetSdkKey("YOUR_SDK_KEY");
        MaxSdk.SetUserId("USER_ID");
        MaxSdk.InitializeSdk();
    }
}
