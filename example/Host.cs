// The engine's part in a console: opens a scene, runs its frames, taps buttons by name and prints
// what a player would see.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// One frame of game time in seconds; Wait turns a span into whole frames of this length, and
    /// Open runs one.
    /// </summary>
    public const float FrameTime = 0.02f;
    /// <summary>
    /// Show lists these panels under "shown" while they are active, along with every object whose
    /// name starts with lineComb.
    /// </summary>
    private static readonly string[] Panels = { "popUpAd", "noInternet", "claimNow" };

    public static void Open(string scene)
    {
        Engine.LoadScene(scene);
        // LoadScene only records the request, so this frame is the one that builds the scene,
        // calls Awake on its scripts, then Start and Update.
        Engine.Frame(FrameTime);
    }

    /// <summary>
    /// First object in creation order, active or not, with exactly this name, or null when none has
    /// it.
    /// </summary>
    public static GameObject Find(string name) => Engine.sceneObjects.FirstOrDefault(o => o.name == name);

    /// <summary>A button's name taps it; "wait S", "slide NAME V", "offline" and "online" play the rest.</summary>
    public static void Command(string line)
    {
        // Runs of spaces are dropped, so a blank line yields no words and returns at once.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "wait":
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "slide":
                // The stub slider clamps to 0..1 and fires its listeners only when the clamped
                // value differs from the current one.
                Find(words[1]).GetComponent<Slider>().value = float.Parse(words[2], CultureInfo.InvariantCulture);
                break;
            case "offline":
                Application.internetReachability = NetworkReachability.NotReachable;
                break;
            case "online":
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            default:
                Tap(words[0]);
                break;
        }
    }

    public static void Wait(float seconds)
    {
        // The count is Math.Round(seconds / FrameTime) with banker's rounding: 1 second gives 50
        // frames, while 0.01 gives 0.5, which rounds to 0 frames.
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Engine.Frame(FrameTime);
    }

    /// <summary>As on a screen, a tap reaches a button only while it and its panels are shown and it is interactable.</summary>
    public static bool Tap(string name)
    {
        // An unknown name and an object with no Button both give null here and are refused below,
        // like a hidden button.
        Button button = Find(name)?.GetComponent<Button>();
        if (button == null || !button.gameObject.activeInHierarchy || !button.enabled || !button.interactable)
        {
            Console.WriteLine("(no " + name + " to tap)");
            return false;
        }
        // Listeners run at once, in the order they were added; a scene they load opens only on the
        // next frame.
        button.onClick.Invoke();
        return true;
    }

    public static void Show()
    {
        GameObject[] shown = Engine.sceneObjects.Where(o => o.activeInHierarchy).ToArray();
        Console.WriteLine("== " + Engine.activeScene);
        foreach (GameObject o in shown)
        {
            TextMeshProUGUI text = o.GetComponent<TextMeshProUGUI>();
            if (text != null && text.enabled && text.text != "") Console.WriteLine(o.name + ": " + text.text);
        }
        foreach (GameObject o in shown)
        {
            // Only the first MonoBehaviour of an object is checked, and it counts as a reel only
            // if its type has a public field named rowStopped holding true.
            Component reel = o.GetComponent<MonoBehaviour>();
            FieldInfo stopped = reel?.GetType().GetField("rowStopped");
            if (stopped == null || !(bool)stopped.GetValue(reel)) continue;
            string[] symbols = new[] { "stoppedSlot", "stoppedSlot2", "stoppedSlot3", "stoppedSlot4" }
                .Select(f => (string)reel.GetType().GetField(f).GetValue(reel)).ToArray();
            if (symbols.All(s => !string.IsNullOrEmpty(s))) Console.WriteLine(o.name + ": " + string.Join(" ", symbols));
        }
        SpriteRenderer[] sprites = shown.Select(o => o.GetComponent<SpriteRenderer>()).Where(s => s != null).ToArray();
        // Renderers without a sprite go under lit, marked dark when disabled; renderers with one
        // go under markers as name=sprite.
        List("lit", sprites.Where(s => s.sprite == null).Select(s => s.name + (s.enabled ? "" : " (dark)")));
        List("markers", sprites.Where(s => s.sprite != null).Select(s => s.name + "=" + s.sprite.name));
        List("shown", shown.Where(o => Panels.Contains(o.name) || o.name.StartsWith("lineComb")).Select(o => o.name));
        List("sliders", shown.Select(o => o.GetComponent<Slider>()).Where(s => s != null).Select(s => s.name + " " + s.value.ToString(CultureInfo.InvariantCulture)));
        List("disabled", shown.Select(o => o.GetComponent<Button>()).Where(b => b != null && !b.interactable).Select(b => b.name));
    }

    private static void List(string title, System.Collections.Generic.IEnumerable<string> names)
    {
        string line = string.Join(", ", names);
        if (line != "") Console.WriteLine(title + ": " + line);
    }
}
