/*
 * Drives whole scenes through Host and checks the ad SDK and the scene flow from the lines the
 * game prints and from MaxSdk readiness. It covers the banner, interstitials around scene changes,
 * retry delays after failed loads, rewarded ads, the reload button, saved volumes and the
 * no-internet notice. Network loss is simulated by setting Application.internetReachability
 * between waits, and a load that runs while it is NotReachable fails. Each test starts from the
 * fresh engine, SDK and store that Stage sets up.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class AdsAndScenesTests : Stage
{
    private const string InterstitialId = "YOUR_INTERSTITIAL_AD_UNIT_ID", RewardedId = "YOUR_REWARDED_AD_UNIT_ID";

    /// <summary>
    /// Counts the non-overlapping occurrences of a literal line in everything printed so far;
    /// Regex.Escape keeps the brackets in "[ad]" from being read as a character class.
    /// </summary>
    private int Count(string line) => Regex.Matches(printed.ToString(), Regex.Escape(line)).Count;

    [Fact]
    public void TheBannerShowsOnceTheSdkStarts()
    {
        Open("Lobby");
        Assert.Equal(1, Count("[ad] banner shown at BottomCenter"));
    }

    [Fact]
    public void SceneChangesWaitOutTheTransitionAndShowAnInterstitialOnTheWay()
    {
        Open("Lobby");
        Host.Tap("play");
        // The interstitial shows at the tap and an ad is ready again right after, so showing one
        // starts loading the next.
        Assert.Equal(1, Count("[ad] interstitial shown"));
        Assert.True(MaxSdk.IsInterstitialReady(InterstitialId));
        // The switch lands between 0.95 and 1.05 seconds after the tap, so the scene waits about
        // one second before changing.
        Host.Wait(0.95f);
        Assert.Equal("Lobby", Engine.activeScene);
        Host.Wait(0.1f);
        Assert.Equal("SampleScene", Engine.activeScene);

        Host.Tap("home");
        Assert.Equal(2, Count("[ad] interstitial shown"));
        Host.Wait(1.1f);
        Assert.Equal("Lobby", Engine.activeScene);
    }

    [Fact]
    public void AFailedInterstitialLoadIsRetriedAfter2Then4SecondsUntilOneLoads()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        Open("SampleScene");
        // The first load and the retry 2 seconds later both fail offline; the next retry comes 4
        // seconds after that, at about 6 seconds, hence not ready at 5.9 and ready at 6.1.
        Host.Wait(2.1f);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Host.Wait(3.8f);
        Assert.False(MaxSdk.IsInterstitialReady(InterstitialId));
        Host.Wait(0.2f);
        Assert.True(MaxSdk.IsInterstitialReady(InterstitialId));

        // The load that succeeded reset the delay: the next failure waits 2 seconds again.
        Application.internetReachability = NetworkReachability.NotReachable;
        // Showing uses up the loaded ad and starts a new load, which fails because the network is
        // off at that moment.
        Host.Find("Ads").GetComponent<AdsManaging>().ShowAdInterNow();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Host.Wait(1.9f);
        Assert.False(MaxSdk.IsInterstitialReady(InterstitialId));
        Host.Wait(0.2f);
        Assert.True(MaxSdk.IsInterstitialReady(InterstitialId));
    }

    [Fact]
    public void ARewardedAdShowsWhenReadyAndTheNextOneLoadsAfter()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        Open("Lobby");
        // Offline no rewarded ad is ready, so none shows, yet the 200 coins still arrive 2 seconds
        // later and give the 1200 checked below.
        Host.Tap("coins200");
        Assert.Equal(0, Count("[ad] rewarded ad shown"));
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // By 2.1 seconds the rewarded retry has loaded an ad.
        Host.Wait(2.1f);
        Assert.Equal("1200 $", Text("balance"));
        Assert.True(MaxSdk.IsRewardedAdReady(RewardedId));

        Host.Tap("coins500");
        Assert.Equal(1, Count("[ad] rewarded ad shown"));
        // A new rewarded ad is ready right after the show, so showing one loads the next.
        Assert.True(MaxSdk.IsRewardedAdReady(RewardedId));
    }

    [Fact]
    public void InterstitialShowsTheAdItLoads()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        Open("Vegas");
        Assert.Equal(0, Count("[ad] interstitial shown"));
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // The interstitial this scene asks for on opening is shown once the retried load succeeds.
        Host.Wait(2.1f);
        Assert.Equal(1, Count("[ad] interstitial shown"));
    }

    [Fact]
    public void TheReloadButtonOpensTheActiveSceneAfresh()
    {
        Open("SampleScene");
        // Plus steps the bet by 50, from 100 to 150.
        Host.Tap("plus");
        Assert.Equal("150", Text("bet"));
        Host.Tap("reload");
        // The reload takes effect on the next frame, and the new scene's bet is back at 100, so no
        // bet state carries over.
        Engine.Frame(Host.FrameTime);
        Assert.Equal("SampleScene", Engine.activeScene);
        Assert.Equal("100", Text("bet"));
    }

    [Fact]
    public void AVolumeReachesTheAudioManagerAndComesBackAtTheNextStart()
    {
        Open("Fruits");
        Host.Command("slide music 0.25");
        Host.Command("slide sfx 0.5");
        Assert.Equal(0.25f, AudioManager.Instance.musicSource.volume);
        Assert.Equal(0.5f, AudioManager.Instance.sfxSource.volume);

        // A restart: a new engine and SDK, and the store read afresh from its file.
        Engine.Reset();
        MaxSdkAndroid.Reset();
        string restarted = Path.GetTempFileName();
        File.Copy(System.Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"), restarted, true);
        System.Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", restarted);
        Open("Fruits");
        Assert.Equal(0.25f, AudioManager.Instance.musicSource.volume);
        Assert.Equal(0.5f, AudioManager.Instance.sfxSource.volume);
        // The slider's position is restored along with the source volume.
        Assert.Equal(0.25f, Host.Find("music").GetComponent<UnityEngine.UI.Slider>().value);
    }

    [Fact]
    public void TheNoInternetNoticeFollowsTheNetwork()
    {
        Open("Lobby");
        Application.internetReachability = NetworkReachability.NotReachable;
        // The notice appears between 4.9 and 5.1 seconds after the network is lost.
        Host.Wait(4.9f);
        Assert.False(Host.Find("noInternet").activeSelf);
        Host.Wait(0.2f);
        Assert.True(Host.Find("noInternet").activeSelf);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // After the network returns, the notice stays up until somewhere between 9.7 and 9.9
        // seconds.
        Host.Wait(9.7f);
        Assert.True(Host.Find("noInternet").activeSelf);
        Host.Wait(0.2f);
        Assert.False(Host.Find("noInternet").activeSelf);
    }
}
