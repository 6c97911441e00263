// Starts the game through the host's scene, as the README's start does, with its own prefs and
// cloud files. The engine is one per process, so tests run one at a time.
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
    public readonly Host Host;
    public readonly string Dir;
    public readonly StringWriter Output = new StringWriter();

    public Play(GameModeControl.GameMode mode = GameModeControl.GameMode.STEAM, string dir = null)
    {
        Dir = dir ?? Directory.CreateTempSubdirectory("phone").FullName;
        UnityEngine.Random.InitState(1);
        Host = new Host(Output, mode, Path.Combine(Dir, "player.prefs"), Path.Combine(Dir, "cloud.prefs"));
        Host.Run("wait 6");
    }

    /// <summary>Runs command lines and returns what they printed.</summary>
    public string Do(params string[] lines)
    {
        string all = "";
        foreach (var line in lines) all += Host.Run(line);
        return all;
    }

    public void Dispose() { Host.Dispose(); }
}
