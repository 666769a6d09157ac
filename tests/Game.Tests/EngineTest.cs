using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine is one static world: each test starts with empty PlayerPrefs (kept in a file of its
/// own), normal time, a fixed seed and the standard output captured.
/// </summary>
public abstract class EngineTest : IDisposable
{
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter output = new StringWriter();

    protected EngineTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt"));
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.02f;
        UnityEngine.Random.InitState(7);
        Console.SetOut(output);
    }

    /// <summary>What the game has written so far.</summary>
    protected string Output { get { return output.ToString(); } }

    public void Dispose()
    {
        Console.SetOut(console);
    }
}
