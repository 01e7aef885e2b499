// The host's part of each scene, which Unity would read from the scene files: the objects, their
// components, the fields that the Inspector sets and the buttons' OnClick bindings.
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    // Each reel stands on one of the stops that its Rotate reads, so a spin ends on a symbol set.
    private static readonly float[] ReelStops = { 7f, 5.5f, 4f, 2.5f, 1f };

    /// <summary>
    /// Must run before Host.Open, since Engine.LoadScene throws for a name that is not registered;
    /// each builder runs only when a frame opens its scene.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Lobby", Lobby);
        Engine.RegisterScene("SampleScene", SampleScene);
        Engine.RegisterScene("Fruits", Fruits);
        Engine.RegisterScene("Vegas", Vegas);
    }

    /// <summary>
    /// Engine.Open calls every script's Awake only after this builder returns, so each field set
    /// here is in place by then.
    /// </summary>
    private static void Lobby()
    {
        Audio();
        Rewarded rewarded = new GameObject("Rewarded").AddComponent<Rewarded>();
        LobbyControl lobby = new GameObject("LobbyControl").AddComponent<LobbyControl>();
        lobby.cumulatedPrizeText = Text("balance", "");
        lobby.popUpAd = new GameObject("popUpAd");
        Button("close", lobby.popUpAd, lobby, "ClosePanelAd");
        // One tap runs RewardClaimed and then the Rewarded's ShowRewardedAd, in that order.
        Button("reward", lobby.popUpAd, lobby.RewardClaimed, rewarded.ShowRewardedAd);
        lobby._musicSlider = Slider("music", lobby.MusicVolume);
        lobby._sfxSlider = Slider("sfx", lobby.SFXVolume);
        Button("click", null, lobby, "cli");
        // Hidden before any frame runs, so the noInternet canvas starts off screen and Show leaves
        // it out of its lists.
        lobby.noInternetCanvas = Hidden(new GameObject("noInternet")).AddComponent<Canvas>();
        SceneTransition transition = Transition();
        Button("play", null, () => transition.LoadSceneWithTransition("SampleScene"));
        Button("classic", null, lobby, "OpenSecondScene");
        Button("lobby", null, lobby, "OpenHomeScene");
        Wheel<RouletteLoby>(rewarded);
        FreeCoins<FreeCoinsLobby>("coins", rewarded);
    }

    private static void SampleScene()
    {
        // Slots hands back the Rewarded it made, which the wheel and the coins below then share.
        Slots<GameControl>(out Rewarded rewarded, typeof(Row), typeof(Row2), typeof(Row3), typeof(Row4), typeof(Row5));
        SceneTransition transition = Transition();
        Button("home", null, () => transition.BackToHome("Lobby"));
        Wheel<Roulette>(rewarded);
        FreeCoins<FreeCoins>("coins", rewarded);
        // A null Rewarded leaves the bonus script's rewarded field as it was, since FreeCoins sets
        // that field only when one is given.
        FreeCoins<InstantFreeCoins>("bonus", null);
    }

    // Interstitial shows each ad it loads, so it stays out of the scenes that hold AdsManaging.
    private static void Fruits()
    {
        Slots<GameControlFruits>(out _, typeof(Row11), typeof(Row22), typeof(Row33), typeof(Row44), typeof(Row55));
        // No Transition is built here, so this scene has no Ads object and no reload or home
        // button.
        new GameObject("Interstitial").AddComponent<Interstitial>();
    }

    /// <summary>The banner, the interstitial that a scene change shows, and a reload button.</summary>
    private static SceneTransition Transition()
    {
        GameObject ads = new GameObject("Ads");
        ads.AddComponent<ADS>();
        SceneTransition transition = new GameObject("transition").AddComponent<SceneTransition>();
        transition.adsManager = ads.AddComponent<AdsManaging>();
        transition.transitionAnimator = transition.gameObject.AddComponent<Animator>();
        transition.transitionAnimator.stateLength = 1f;
        Button("reload", null, new GameObject("reloader").AddComponent<SceneReloader>(), "ReloadCurrentScene");
        return transition;
    }

    /// <summary>The prize wheel: a Rigidbody2D turns it, the spin button starts it and claimNow, shown once it stops, claims.</summary>
    private static void Wheel<T>(Rewarded rewarded) where T : MonoBehaviour
    {
        GameObject wheel = new GameObject("wheel");
        // The player loop turns an object by its Rigidbody2D's angularVelocity each frame, so the
        // body must sit on the wheel itself.
        wheel.AddComponent<Rigidbody2D>();
        T roulette = wheel.AddComponent<T>();
        // Set uses reflection because T is generic; each field name must exist on the wheel type,
        // or GetField gives null and SetValue throws.
        Set(roulette, "RotatePower", 1200f);
        Set(roulette, "StopPower", 300f);
        Set(roulette, "resultText", Text("wheelResult", ""));
        Set(roulette, "balanceText", Text("wheelBalance", ""));
        Set(roulette, "clickMe", new GameObject("clickMe").AddComponent<Image>());
        // One tap calls Rotete and then WheelSpinningSound; CreateDelegate binds them only if they
        // are parameterless void methods, as UnityAction needs.
        Button("spinWheel", null, roulette, "Rotete", "WheelSpinningSound");
        // claimNow is built with its ClaimPrize binding and hidden before it is stored, so Tap
        // refuses it until something shows it again.
        Set(roulette, "claimNow", Hidden(Button("claimNow", null, roulette, "ClaimPrize").gameObject).GetComponent<Button>());
        Set(roulette, "rewarded", rewarded);
    }

    /// <summary>Three free-coin buttons with their toasts; the script adds the buttons' listeners itself.</summary>
    private static void FreeCoins<T>(string prefix, Rewarded rewarded) where T : MonoBehaviour
    {
        T coins = new GameObject(prefix).AddComponent<T>();
        // Paired by index: for i = 0 the field firstButton gets the button coins200 (bonus200 for
        // the bonus script), and toastMessageText1 and animator1 get coinsToast1 and its Animator.
        string[] numbers = { "first", "second", "third" }, amounts = { "200", "500", "1000" };
        for (int i = 0; i < 3; i++)
        {
            Set(coins, numbers[i] + "Button", Button(prefix + amounts[i], null));
            TextMeshProUGUI toast = Text(prefix + "Toast" + (i + 1), "");
            Set(coins, "toastMessageText" + (i + 1), toast);
            Set(coins, "animator" + (i + 1), toast.gameObject.AddComponent<Animator>());
        }
        if (rewarded != null) Set(coins, "rewarded", rewarded);
    }

    private static void Vegas()
    {
        GameControlVegas control = Slots<GameControlVegas>(out _, typeof(Row111), typeof(Row222), typeof(Row333), typeof(Row444), typeof(Row555));
        new GameObject("Interstitial").AddComponent<Interstitial>();
        string[] numbers = { "one", "two", "three", "four" };
        for (int line = 1; line <= 4; line++)
        {
            // Each line button is stored in the field one to four and also calls ChangeSprite1 to
            // ChangeSprite4 on the same control.
            Set(control, numbers[line - 1], Button(numbers[line - 1], null, control, "ChangeSprite" + line));
            foreach (string side in new[] { "right", "left" })
            {
                string shown = side[0] + line.ToString() + line, hidden = shown + side[0];
                SpriteRenderer marker = new GameObject(side + line).AddComponent<SpriteRenderer>();
                marker.sprite = Placeholder<Sprite>(hidden);
                Set(control, side + line, marker.gameObject);
                Set(control, shown, Placeholder<Sprite>(shown));
                // The hidden field holds the very Sprite the marker starts with, while the shown
                // field holds a separate placeholder under its own name.
                Set(control, hidden, marker.sprite);
            }
        }
        control.lineComb = Enumerable.Range(1, 4).Select(i => Hidden(new GameObject("lineComb" + i))).ToArray();
    }

    /// <summary>A slot machine: its controller, five reels, the handle, frames, texts and buttons.</summary>
    private static T Slots<T>(out Rewarded rewarded, params Type[] reels) where T : MonoBehaviour
    {
        Audio();
        rewarded = new GameObject("Rewarded").AddComponent<Rewarded>();
        GameObject machine = new GameObject("GameControl");
        T control = machine.AddComponent<T>();
        machine.AddComponent<ParticleSystem>();
        for (int i = 0; i < reels.Length; i++)
        {
            GameObject reel = new GameObject(reels[i].Name);
            // Reel i stands at x = 2i on ReelStops[i]: the third reel (i = 2) starts at (4, 4).
            reel.transform.position = new Vector2(2f * i, ReelStops[i]);
            // Field names run rows, rows2, rows3 and so on: i = 0 takes rows, i = 1 takes rows2.
            Set(control, i == 0 ? "rows" : "rows" + (i + 1), reel.AddComponent(reels[i]));
        }
        Set(control, "handle", new GameObject("handle").transform);
        // Frames neon1 to neon4, each a bare SpriteRenderer, all hidden at start.
        Set(control, "neonFrames", Enumerable.Range(1, 4).Select(i => Hidden(Frame("neon" + i))).ToArray());
        Set(control, "prizeText", Text("prize", ""));
        Set(control, "cumulatedPrizeText", Text("balance", ""));
        Set(control, "BettingAmountText", Text("bet", "100"));
        Set(control, "plusButton", Button("plus", null, control, "IncreaseBet"));
        Set(control, "minusButton", Button("minus", null, control, "DecreaseBet"));
        Set(control, "spinnButton", Button("spin", null, control, "SpinButtonClicked"));
        Set(control, "maxBettButton", Button("max", null, control, "MaxBet"));
        Set(control, "resetBettingAmount", Button("reset", null, control, "ResetBet"));
        Button("click", null, control, "cli");
        GameObject popUp = new GameObject("popUpAd");
        Set(control, "popUpAd", popUp);
        Button("close", popUp, control, "ClosePanelAd");
        // The reward button runs RewardClaimed first, then ShowRewardedAd on this scene's
        // Rewarded.
        Button("reward", popUp, control, "RewardClaimed").onClick.AddListener(rewarded.ShowRewardedAd);
        AudioPrefab sound = new GameObject("AudioPrefab").AddComponent<AudioPrefab>();
        // The same slider goes into AudioPrefab's own field and into the controller's; moving it
        // calls AudioPrefab's MusicVolume.
        Set(control, "_musicSlider", sound._musicSlider = Slider("music", sound.MusicVolume));
        Set(control, "_sfxSlider", sound._sfxSlider = Slider("sfx", sound.SFXVolume));
        Button("settings", null, sound, "cli");
        Set(control, "noInternetCanvas", Hidden(new GameObject("noInternet")).AddComponent<Canvas>());
        return control;
    }

    private static void Audio()
    {
        // An AudioSource takes its object's name, so these names head the stub's sound lines, such
        // as "[sound] sfx source: cli".
        AudioManager manager = new GameObject("AudioManager").AddComponent<AudioManager>();
        manager.musicSource = new GameObject("music source").AddComponent<AudioSource>();
        manager.sfxSource = new GameObject("sfx source").AddComponent<AudioSource>();
        manager.musicSounds = Sounds("win");
        // These names must match what the scripts pass to PlayMusic and PlaySFX; any other name is
        // only logged as not found.
        manager.sfxSounds = Sounds("cli", "gameOpen", "slotMachine", "claiming", "wheelWin", "wheelSpinning");
    }

    /// <summary>
    /// Each Sound's clip is a placeholder with the Sound's own name, so playing it prints that
    /// name.
    /// </summary>
    private static Sound[] Sounds(params string[] names) =>
        names.Select(n => new Sound { name = n, clip = Placeholder<AudioClip>(n) }).ToArray();

    /// <summary>Blank placeholder art and sound, named as the scripts know it.</summary>
    private static T Placeholder<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    private static GameObject Frame(string name)
    {
        GameObject frame = new GameObject(name);
        frame.AddComponent<SpriteRenderer>();
        return frame;
    }

    private static GameObject Hidden(GameObject gameObject)
    {
        gameObject.SetActive(false);
        return gameObject;
    }

    private static TextMeshProUGUI Text(string name, string text)
    {
        TextMeshProUGUI label = new GameObject(name).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    private static Slider Slider(string name, UnityAction onValueChanged)
    {
        Slider slider = new GameObject(name).AddComponent<Slider>();
        // The slider's float is dropped, so the callback gets no value from it; and since the stub
        // fires only on a change, sliding to the current value calls nothing.
        slider.onValueChanged.AddListener(value => onValueChanged());
        return slider;
    }

    /// <summary>A button whose OnClick calls each named method of the target, as the Inspector binds it.</summary>
    private static Button Button(string name, GameObject parent, object target, params string[] methods) =>
        Button(name, parent, methods.Select(m => (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, m)).ToArray());

    /// <summary>
    /// With no calls, as for the free-coin buttons, the button gets no listener.
    /// </summary>
    private static Button Button(string name, GameObject parent, params UnityAction[] calls)
    {
        Button button = Child(name, parent).AddComponent<Button>();
        foreach (UnityAction call in calls) button.onClick.AddListener(call);
        return button;
    }

    private static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        // A null parent leaves the child at the root; a child of popUpAd is inactive in hierarchy
        // whenever popUpAd is hidden.
        child.transform.parent = parent?.transform;
        return child;
    }

    /// <summary>Sets a field as the Inspector does, private [SerializeField] ones included.</summary>
    private static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
}
