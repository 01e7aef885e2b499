/*
 * Loads and shows rewarded video ads for one ad unit through the MAX SDK's Android calls. Start
 * subscribes this component's handlers to the SDK's static rewarded callbacks, then requests the
 * first ad. Each hidden ad or display failure requests a new one at once. A load failure retries
 * after a delay that doubles with each failure in a row. ShowRewardedAd plays an ad only when the
 * SDK reports one ready, and OnDestroy removes the handlers again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using TMPro;
using JetBrains.Annotations;
public class Rewarded : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Load the initial rewarded video.
        InitializeRewardedAds();
    }

    // The SDK's events are static, so a destroyed instance takes its handlers off them.
    void OnDestroy()
    {
        MaxSdkCallbacks.Rewarded.OnAdLoadedEvent -= OnRewardedAdLoadedEvent;
        MaxSdkCallbacks.Rewarded.OnAdLoadFailedEvent -= OnRewardedAdLoadFailedEvent;
        MaxSdkCallbacks.Rewarded.OnAdDisplayedEvent -= OnRewardedAdDisplayedEvent;
        MaxSdkCallbacks.Rewarded.OnAdClickedEvent -= OnRewardedAdClickedEvent;
        MaxSdkCallbacks.Rewarded.OnAdRevenuePaidEvent -= OnRewardedAdRevenuePaidEvent;
        MaxSdkCallbacks.Rewarded.OnAdHiddenEvent -= OnRewardedAdHiddenEvent;
        MaxSdkCallbacks.Rewarded.OnAdDisplayFailedEvent -= OnRewardedAdFailedToDisplayEvent;
        MaxSdkCallbacks.Rewarded.OnAdReceivedRewardEvent -= OnRewardedAdReceivedRewardEvent;
    }

    private string adUnitId = "YOUR_REWARDED_AD_UNIT_ID";

    int retryAttempt;

    #region Rewarded Ad Methods

    /// <summary>
    /// Handlers are attached before the first load so that its success or failure reaches them;
    /// OnDestroy detaches the same eight.
    /// </summary>
    public void InitializeRewardedAds()
    {
        // Attach callbacks function
        MaxSdkCallbacks.Rewarded.OnAdLoadedEvent += OnRewardedAdLoadedEvent;
        MaxSdkCallbacks.Rewarded.OnAdLoadFailedEvent += OnRewardedAdLoadFailedEvent;
        MaxSdkCallbacks.Rewarded.OnAdDisplayedEvent += OnRewardedAdDisplayedEvent;
        MaxSdkCallbacks.Rewarded.OnAdClickedEvent += OnRewardedAdClickedEvent;
        MaxSdkCallbacks.Rewarded.OnAdRevenuePaidEvent += OnRewardedAdRevenuePaidEvent;
        MaxSdkCallbacks.Rewarded.OnAdHiddenEvent += OnRewardedAdHiddenEvent;
        MaxSdkCallbacks.Rewarded.OnAdDisplayFailedEvent += OnRewardedAdFailedToDisplayEvent;
        MaxSdkCallbacks.Rewarded.OnAdReceivedRewardEvent += OnRewardedAdReceivedRewardEvent;

        // Load the first rewarded ad
        LoadRewardedAd();
    }

    private void LoadRewardedAd() 
    {
        MaxSdkAndroid.LoadRewardedAd(adUnitId);
    }

    /// <summary>
    /// Resetting here makes the next run of failures start again from the 2-second delay.
    /// </summary>
    private void OnRewardedAdLoadedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
    {
        // Reset retry attempt
        retryAttempt = 0;
    }

    private void OnRewardedAdLoadFailedEvent(string adUnitId, MaxSdkBase.ErrorInfo errorInfo)
    {
        // Rewarded ad failed to load.
        retryAttempt++;
        // The delay is 2 raised to the failure count, capped at 6: the first failure waits 2 s,
        // the third 8 s, and the sixth and later 64 s.
        double retryDelay = Math.Pow(2, Math.Min(6, retryAttempt));

        Invoke(nameof(LoadRewardedAd), (float)retryDelay);
    }
    private void OnRewardedAdDisplayedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo) { }

    private void OnRewardedAdFailedToDisplayEvent(string adUnitId, MaxSdkBase.ErrorInfo errorInfo, MaxSdkBase.AdInfo adInfo)
    {
        LoadRewardedAd();
    }

    private void OnRewardedAdClickedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo) { }

    /// <summary>
    /// A shown ad cannot be shown again, so a fresh one is requested as soon as this one closes.
    /// </summary>
    private void OnRewardedAdHiddenEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
    {
        LoadRewardedAd();
    }

    private void OnRewardedAdReceivedRewardEvent(string adUnitId, MaxSdkBase.Reward reward, MaxSdkBase.AdInfo adInfo) { }

    private void OnRewardedAdRevenuePaidEvent(string adUnitId, MaxSdkBase.AdInfo adInfo) { }

    /// <summary>
    /// When no ad has loaded yet, the call returns without showing anything.
    /// </summary>
    public void ShowRewardedAd()
    {
        if (MaxSdkAndroid.IsRewardedAdReady(adUnitId))
        {
            MaxSdkAndroid.ShowRewardedAd(adUnitId, null, null);
        }
    }
    #endregion
}
