using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from known state: its own PlayerPrefs file, GlobalVariables reset, the
/// example's scenes registered. Start boots the game and loads a scene as the example does.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
        Environment.SetEnvironmentVariable("AD_CHANNEL", null);
        Host.Reset();
        GlobalVariables.currentOutfit = new Outfit();
        GlobalVariables.itemsUsed = 0;
        GlobalVariables.eyesTexture = null;
        GlobalVariables.shootingLocation = null;
        Scenes.Register();
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"));
    }

    protected void Start(string scene)
    {
        Scenes.Boot();
        SceneManager.LoadScene(scene);
        Host.Frame();
    }

    /// <summary>Quits (PlayerPrefs saved) and starts the game again on the same PlayerPrefs.</summary>
    protected void Restart(string scene)
    {
        PlayerPrefs.Save();
        Host.Reset();
        Start(scene);
    }

    protected static void Do(params string[] actions)
    {
        Player.Run(actions);
    }

    protected static GameObject Find(string path)
    {
        return Player.Find(path);
    }

    protected static bool Shown(string path)
    {
        return Find(path).activeInHierarchy;
    }

    protected static string TextAt(string path)
    {
        return Find(path).GetComponent<Text>().text;
    }
}
