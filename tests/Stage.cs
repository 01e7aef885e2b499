using System;
using System.IO;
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

    public void Dispose()
    {
        Engine.Reset();
        Console.SetOut(console);
    }
}
