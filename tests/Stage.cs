using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets an empty engine, a new ad SDK, a store of its own and the printed lines.
/// </summary>
public abstract class Stage : IDisposable
{
    private readonly TextWriter console = Console.Out;
    protected readonly StringWriter printed = new StringWriter();

    protected Stage()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs"));
        Engine.Reset();
        MaxSdkAndroid.Reset();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Console.SetOut(printed);
    }

    protected static void Open(string scene)
    {
        Scenes.Register();
        Host.Open(scene);
    }

    protected static string Text(string name) => Host.Find(name).GetComponent<TextMeshProUGUI>().text;

    /// <summary>
    /// Stops the reels on the given lines (a line is a symbol for each reel) and lets the machine
    /// settle on the next frame, as it does when a spin ends.
    /// </summary>
    protected static void Settle(params string[] lines)
    {
        MonoBehaviour[] reels = Engine.sceneObjects.Select(o => o.GetComponent<MonoBehaviour>())
            .Where(c => c?.GetType().GetField("rowStopped") != null).ToArray();
        string[] slots = { "stoppedSlot", "stoppedSlot2", "stoppedSlot3", "stoppedSlot4" };
        for (int line = 0; line < slots.Length; line++)
        {
            string[] symbols = lines[line].Split(' ');
            for (int reel = 0; reel < reels.Length; reel++)
                reels[reel].GetType().GetField(slots[line]).SetValue(reels[reel], symbols[reel]);
        }
        MonoBehaviour control = Host.Find("GameControl").GetComponent<MonoBehaviour>();
        control.GetType().GetField("resultsChecked", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(control, false);
        Engine.Frame(Host.FrameTime);
    }

    public void Dispose()
    {
        Engine.Reset();
        Console.SetOut(console);
    }
}
