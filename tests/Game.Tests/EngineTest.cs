using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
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

    static EngineTest()
    {
        // The host registers its three scenes first; an empty fourth lets a test clear the world
        // before it seeds the draws of the scene it starts.
        Host.Start("Loading");
        SceneManager.AddScene("Empty", () => { });
    }

    protected EngineTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt"));
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.02f;
        UnityEngine.Random.InitState(7);
        Do("axis Horizontal 0", "axis Vertical 0");
        Console.SetOut(output);
    }

    /// <summary>What the game has written so far.</summary>
    protected string Output { get { return output.ToString(); } }

    protected int AdsShown { get { return Regex.Matches(Output, "Ad shown").Count; } }

    protected static playerControl Hero { get { return playerControl.Instance; } }

    /// <summary>Starts a scene as the example host does, after seeding the draws it makes, and runs
    /// its first frame, in which the scripts start.</summary>
    protected static void Play(string scene, int seed = 7)
    {
        SceneManager.LoadScene("Empty");
        EngineLoop.Frame();
        UnityEngine.Random.InitState(seed);
        Host.Start(scene);
        EngineLoop.Frame();
    }

    /// <summary>Types the host's commands.</summary>
    protected static void Do(params string[] commands)
    {
        foreach (var command in commands)
            Host.Execute(command);
    }

    /// <summary>The object of that name, active or not.</summary>
    protected static GameObject Named(string name)
    {
        return Resources.FindObjectsOfTypeAll<GameObject>().First(go => go.name == name);
    }

    protected static string TextOf(string name)
    {
        return Named(name).GetComponent<UnityEngine.UI.Text>().text;
    }

    /// <summary>The bots made from that prefab.</summary>
    protected static AiController[] Bots(string prefab)
    {
        return UnityEngine.Object.FindObjectsOfType<AiController>().Where(a => a.name == prefab + "(Clone)").ToArray();
    }

    /// <summary>Puts the object beside the hero, dx units east of it.</summary>
    protected static T Beside<T>(T component, float dx = 1.5f) where T : Component
    {
        component.transform.position = Hero.transform.position + new Vector3(dx, 0, 0);
        return component;
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }
}
