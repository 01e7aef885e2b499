using System;
using UnityEngine;
 
public class AdsManaging : MonoBehaviour
{
    private string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    private int retryAttempt;
    
    private void Start ()
    {
        MaxSdkCallbacks.OnSdkInitializedEvent += sdkConfiguration =>
        {
            // MaxSdk is ready to show ads.
        };
 
        MaxSdk.SetSdkKey("YOUR_SDK_KEY");
        MaxSdk.SetUserId("USER_ID");
        MaxSdk.InitializeSdk();
        InitializeInterstitialAds();
    }

    // The SDK's events are static, so a destroyed instance takes its handlers off them.
    private void OnDestroy()
    {
        MaxSdkCallbacks.Interstitial.OnAdLoadedEvent        -= OnInterstitialLoadedEvent;
        MaxSdkCallbacks.Interstitial.OnAdLoadFailedEvent    -= OnInterstitialLoadFailedEvent;
        MaxSdkCallbacks.Interstitial.OnAdDisplayedEvent     -= OnInterstitialDisplayedEvent;
        MaxSdkCallbacks.Interstitial.OnAdClickedEvent       -= OnInterstitialClickedEvent;
        MaxSdkCallbacks.Interstitial.OnAdHiddenEvent        -= OnInterstitialHiddenEvent;
        MaxSdkCallbacks.Interstitial.OnAdDisplayFailedEvent -= OnInterstitialAdFailedToDisplayEvent;
    }
    
    private void Update()
    {
    }
    
    public void InitializeInterstitialAds()
    {
        // Attach callback
        MaxSdkCallbacks.Interstitial.OnAdLoadedEvent        += OnInterstitialLoadedEvent;
        MaxSdkCallbacks.Interstitial.OnAdLoadFailedEvent    += OnInterstitialLoadFailedEvent;
        MaxSdkCallbacks.Interstitial.OnAdDisplayedEvent     += OnInterstitialDisplayedEvent;
        MaxSdkCallbacks.Interstitial.OnAdClickedEvent       += OnInterstitialClickedEvent;
        MaxSdkCallbacks.Interstitial.OnAdHiddenEvent        += OnInterstitialHiddenEvent;
        MaxSdkCallbacks.Interstitial.OnAdDisplayFailedEvent += OnInterstitialAdFailedToDisplayEvent;

        // Load the first interstitial
        LoadInterstitial();
    }

    void LoadInterstitial()
    {
        MaxSdk.LoadInterstitial(adUnitId);
    }
     
    /// <summary>
    /// A successful load resets the backoff so the next failure starts again at 2 seconds.
    /// </summary>
    private void OnInterstitialLoadedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
    {
    // Reset retry attempt
        retryAttempt = 0;
    }

    /// <summary>
    /// Retry delay doubles per failure and caps at 2^6: attempts 1, 2, 3 wait 2, 4, 8 seconds;
    /// attempt 6 and later wait 64 seconds.
    /// </summary>
    private void OnInterstitialLoadFailedEvent(string adUnitId, MaxSdkBase.ErrorInfo errorInfo)
    {
    // Interstitial ad failed to load 
    // We recommend retrying with exponentially higher delays up to a maximum delay (in this case 64 seconds).
 
        retryAttempt++;
        double retryDelay = Math.Pow(2, Math.Min(6, retryAttempt));
        
        // Invoke looks the method up by name, so renaming LoadInterstitial breaks the retry
        // without a compile error.
        Invoke("LoadInterstitial", (float) retryDelay);
    }

    private void OnInterstitialDisplayedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
    {
        
    }

    /// <summary>
    /// A display failure consumes the loaded ad, so a new one is requested straight away.
    /// </summary>
    private void OnInterstitialAdFailedToDisplayEvent(string adUnitId, MaxSdkBase.ErrorInfo errorInfo, MaxSdkBase.AdInfo adInfo)
    {
        // Interstitial ad failed to display. We recommend loading the next ad
        LoadInterstitial();
    }

    private void OnInterstitialClickedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo) { }

    /// <summary>
    /// The shown ad is used up once hidden, so the next one is loaded for the following call.
    /// </summary>
    private void OnInterstitialHiddenEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
    {
        // Interstitial ad is hidden. Pre-load the next ad
        LoadInterstitial();
    }
    
    /// <summary>
    /// Does nothing when no interstitial is loaded yet; callers get no signal that nothing was
    /// shown.
    /// </summary>
    public void ShowAdInterNow()
    {
        if (MaxSdk.IsInterstitialReady(adUnitId))
            MaxSdk.ShowInterstitial(adUnitId);
    }
}
