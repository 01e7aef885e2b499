using UnityEngine;

/// <summary>
/// Loads an interstitial and shows it as soon as it has loaded.
/// </summary>
public class Interstitial : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Attach callback
        MaxSdkCallbacks.Interstitial.OnAdLoadedEvent += OnInterstitialLoadedEvent;
        MaxSdkCallbacks.Interstitial.OnAdLoadFailedEvent += OnInterstitialLoadFailedEvent;
        MaxSdkCallbacks.Interstitial.OnAdDisplayedEvent += OnInterstitialDisplayedEvent;
        MaxSdkCallbacks.Interstitial.OnAdClickedEvent += OnInterstitialClickedEvent;
        MaxSdkCallbacks.Interstitial.OnAdHiddenEvent += OnInterstitialHiddenEvent;
        MaxSdkCallbacks.Interstitial.OnAdDisplayFailedEvent += OnInterstitialAdFailedToDisplayEvent;

        // Load the first interstitial
        LoadInterstitial();
    }

    // The SDK's events are static, so a destroyed instance takes its handlers off them.
    void OnDestroy()
    {
        MaxSdkCallbacks.Interstitial.OnAdLoadedEvent -= OnInterstitialLoadedEvent;
        MaxSdkCallbacks.Interstitial.OnAdLoadFailedEvent -= OnInterstitialLoadFailedEvent;
        MaxSdkCallbacks.Interstitial.OnAdDisplayedEvent -= OnInterstitialDisplayedEvent;
        MaxSdkCallbacks.Interstitial.OnAdClickedEvent -= OnInterstitialClickedEvent;
        MaxSdkCallbacks.Interstitial.OnAdHiddenEvent -= OnInterstitialHiddenEvent;
        MaxSdkCallbacks.Interstitial.OnAdDisplayFailedEvent -= OnInterstitialAdFailedToDisplayEvent;
    }
    private string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    int retryAttempt;

    public void LoadInterstitial()
    {
        // Called by name through Invoke from the failure retry, so the method name must stay as it
        // is.
        MaxSdkAndroid.LoadInterstitial(adUnitId);
    }
    private void OnInterstitialLoadedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
    {
        // Interstitial ad is ready, show it right away

        // Reset retry attempt
        MaxSdkAndroid.ShowInterstitial(adUnitId, null, null);
        // A successful load clears the failure count, so the next retry delay starts again at 2
        // seconds.
        retryAttempt = 0;

    }

    private void OnInterstitialLoadFailedEvent(string adUnitId, MaxSdkBase.ErrorInfo errorInfo)
    {
        // Interstitial ad failed to load
        // Retry with exponentially higher delays, up to a maximum delay (in this case 64 seconds)

        retryAttempt++;
        // Delay doubles per failure up to a limit: 2, 4, 8, 16, 32, then 64 seconds from the sixth
        // failure on.
        double retryDelay = System.Math.Pow(2, System.Math.Min(6, retryAttempt));

        Invoke("LoadInterstitial", (float)retryDelay);

    }

    private void Update()
    {
    }

    private void OnInterstitialDisplayedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo) { }

    private void OnInterstitialAdFailedToDisplayEvent(string adUnitId, MaxSdkBase.ErrorInfo errorInfo,
        MaxSdkBase.AdInfo adInfo)
    {
        // A failed display starts a new load at once, without the retry delay.
        LoadInterstitial();
    }
    private void OnInterstitialClickedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo) { }
    private void OnInterstitialHiddenEvent(string adUnitId, MaxSdkBase.AdInfo adInfo) { }
}
