// A plain stand-in for the AppLovin MAX ad SDK, not the ad service: only the calls and callbacks
// that the game's scripts use. An ad loads while the device is online and fails while it is
// offline; showing one prints a line. Callbacks are raised before the call returns.
using System;
using System.Collections.Generic;
using UnityEngine;

public class MaxSdkBase
{
    public class AdInfo { }
    public class ErrorInfo { }
    public class SdkConfiguration { }

    public class Reward { }

    public enum BannerPosition { BottomCenter }
}

public class MaxSdkAndroid : MaxSdkBase
{
    private static readonly Dictionary<string, BannerPosition> banners = new Dictionary<string, BannerPosition>();
    private static readonly HashSet<string> bannersShown = new HashSet<string>();
    private static readonly HashSet<string> readyInterstitials = new HashSet<string>();
    private static readonly HashSet<string> readyRewarded = new HashSet<string>();

    private static bool Online => Application.internetReachability != NetworkReachability.NotReachable;

    /// <summary>
    /// The key and user id are dropped here, whereas the real SDK keeps them for its requests.
    /// </summary>
    public static void SetSdkKey(string sdkKey) { }
    public static void SetUserId(string userId) { }
    public static void InitializeSdk() => MaxSdkCallbacks.RaiseSdkInitialized(new SdkConfiguration());

    public static void CreateBanner(string adUnitIdentifier, BannerPosition bannerPosition) => banners[adUnitIdentifier] = bannerPosition;
    /// <summary>
    /// The color is ignored; the stub draws no banner.
    /// </summary>
    public static void SetBannerBackgroundColor(string adUnitIdentifier, Color color) { }

    // The banner stays on screen over every scene, so it is printed once, when it first shows.
    public static void ShowBanner(string adUnitIdentifier)
    {
        if (bannersShown.Add(adUnitIdentifier))
            Console.WriteLine("[ad] banner shown at " + banners[adUnitIdentifier]);
    }

    public static void LoadInterstitial(string adUnitIdentifier) => Load(readyInterstitials, MaxSdkCallbacks.Interstitial.events, adUnitIdentifier);
    public static bool IsInterstitialReady(string adUnitIdentifier) => readyInterstitials.Contains(adUnitIdentifier);
    public static void ShowInterstitial(string adUnitIdentifier, string placement = null, string customData = null) =>
        Show(readyInterstitials, MaxSdkCallbacks.Interstitial.events, adUnitIdentifier, "interstitial");

    public static void LoadRewardedAd(string adUnitIdentifier) => Load(readyRewarded, MaxSdkCallbacks.Rewarded.events, adUnitIdentifier);
    public static bool IsRewardedAdReady(string adUnitIdentifier) => readyRewarded.Contains(adUnitIdentifier);
    public static void ShowRewardedAd(string adUnitIdentifier, string placement = null, string customData = null) =>
        Show(readyRewarded, MaxSdkCallbacks.Rewarded.events, adUnitIdentifier, "rewarded ad");

    private static void Load(HashSet<string> ready, MaxSdkCallbacks.AdEvents events, string adUnitIdentifier)
    {
        if (Online)
        {
            ready.Add(adUnitIdentifier);
            events.Loaded?.Invoke(adUnitIdentifier, new AdInfo());
        }
        else
        {
            events.LoadFailed?.Invoke(adUnitIdentifier, new ErrorInfo());
        }
    }

    private static void Show(HashSet<string> ready, MaxSdkCallbacks.AdEvents events, string adUnitIdentifier, string kind)
    {
        if (!ready.Remove(adUnitIdentifier))
        {
            events.DisplayFailed?.Invoke(adUnitIdentifier, new ErrorInfo(), new AdInfo());
            return;
        }
        Console.WriteLine("[ad] " + kind + " shown");
        events.Displayed?.Invoke(adUnitIdentifier, new AdInfo());
        // Every rewarded ad shown here grants its reward and then hides, whereas in the real SDK a
        // reward comes only when the user earns it.
        events.ReceivedReward?.Invoke(adUnitIdentifier, new Reward(), new AdInfo());
        events.Hidden?.Invoke(adUnitIdentifier, new AdInfo());
    }

    /// <summary>Forgets every handler, ad and banner, so a test starts from a new SDK.</summary>
    internal static void Reset()
    {
        banners.Clear();
        bannersShown.Clear();
        readyInterstitials.Clear();
        readyRewarded.Clear();
        MaxSdkCallbacks.Reset();
    }
}

public class MaxSdk : MaxSdkAndroid { }

public static class MaxSdkCallbacks
{
    internal class AdEvents
    {
        public Action<string, MaxSdkBase.AdInfo> Loaded, Displayed, Clicked, Hidden, RevenuePaid;
        public Action<string, MaxSdkBase.ErrorInfo> LoadFailed;
        public Action<string, MaxSdkBase.ErrorInfo, MaxSdkBase.AdInfo> DisplayFailed;
        public Action<string, MaxSdkBase.Reward, MaxSdkBase.AdInfo> ReceivedReward;
    }

    private static Action<MaxSdkBase.SdkConfiguration> initialized;

    public static event Action<MaxSdkBase.SdkConfiguration> OnSdkInitializedEvent
    {
        add => initialized += value;
        remove => initialized -= value;
    }

    internal static void RaiseSdkInitialized(MaxSdkBase.SdkConfiguration configuration) => initialized?.Invoke(configuration);

    internal static void Reset()
    {
        initialized = null;
        Interstitial.events = new AdEvents();
        Rewarded.events = new AdEvents();
    }

    public static class Interstitial
    {
        internal static AdEvents events = new AdEvents();
        public static event Action<string, MaxSdkBase.AdInfo> OnAdLoadedEvent { add => events.Loaded += value; remove => events.Loaded -= value; }
        public static event Action<string, MaxSdkBase.ErrorInfo> OnAdLoadFailedEvent { add => events.LoadFailed += value; remove => events.LoadFailed -= value; }
        public static event Action<string, MaxSdkBase.AdInfo> OnAdDisplayedEvent { add => events.Displayed += value; remove => events.Displayed -= value; }
        public static event Action<string, MaxSdkBase.AdInfo> OnAdClickedEvent { add => events.Clicked += value; remove => events.Clicked -= value; }
        public static event Action<string, MaxSdkBase.AdInfo> OnAdHiddenEvent { add => events.Hidden += value; remove => events.Hidden -= value; }
        public static event Action<string, MaxSdkBase.ErrorInfo, MaxSdkBase.AdInfo> OnAdDisplayFailedEvent { add => events.DisplayFailed += value; remove => events.DisplayFailed -= value; }
    }

    public static class Rewarded
    {
        internal static AdEvents events = new AdEvents();
        public static event Action<string, MaxSdkBase.AdInfo> OnAdLoadedEvent { add => events.Loaded += value; remove => events.Loaded -= value; }
        public static event Action<string, MaxSdkBase.ErrorInfo> OnAdLoadFailedEvent { add => events.LoadFailed += value; remove => events.LoadFailed -= value; }
        public static event Action<string, MaxSdkBase.AdInfo> OnAdDisplayedEvent { add => events.Displayed += value; remove => events.Displayed -= value; }
        public static event Action<string, MaxSdkBase.AdInfo> OnAdClickedEvent { add => events.Clicked += value; remove => events.Clicked -= value; }
        public static event Action<string, MaxSdkBase.AdInfo> OnAdRevenuePaidEvent { add => events.RevenuePaid += value; remove => events.RevenuePaid -= value; }
        public static event Action<string, MaxSdkBase.AdInfo> OnAdHiddenEvent { add => events.Hidden += value; remove => events.Hidden -= value; }
        public static event Action<string, MaxSdkBase.ErrorInfo, MaxSdkBase.AdInfo> OnAdDisplayFailedEvent { add => events.DisplayFailed += value; remove => events.DisplayFailed -= value; }
        public static event Action<string, MaxSdkBase.Reward, MaxSdkBase.AdInfo> OnAdReceivedRewardEvent { add => events.ReceivedReward += value; remove => events.ReceivedReward -= value; }
    }
}
