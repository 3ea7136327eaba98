using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine, its own PlayerPrefs file and the example's scenes for each test; the log is kept.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string prefsFile = Path.GetTempFileName();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
        Engine.Reset();
        MainUtill.PlayBuySound = MainUtill.RefreshAllTxt = false;
        gameplaymanager.missionFailedFlag = gameplaymanager.isNext = false;
        Console.SetOut(log);
        Scenes.Register();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefsFile);
    }

    // From the splash, as the program starts; then the scene the job lives in.
    protected void Open(int scene)
    {
        SceneManager.LoadScene(0);
        Engine.Frame();
        if (scene > 0) Engine.Run(3.1f);
        if (scene > 1)
        {
            SceneManager.LoadScene(scene);
            Engine.Frame();
            Engine.Frame();
        }
    }

    protected static GameObject Find(string path) => Program.Find(path);
    protected static T Get<T>(string path) => Find(path).GetComponent<T>();
    protected static bool Active(string path) => Find(path).activeInHierarchy;
    protected static string Text(string path) => Get<Text>(path).text;
    protected static MainUtill Menu => Get<MainUtill>("Menu");
    protected static gameplaymanager Game => Get<gameplaymanager>("GameManager");
    protected int Count(string logged) => log.ToString().Split(logged).Length - 1;

    // What a menu button does: hides the main menu and shows the panel at once.
    protected static void ShowPanel(string path)
    {
        Menu.DisableGameObject(Find("Menu/MainMenu"));
        Menu.ShowAdds(Find(path));
        Engine.Frame();
    }

    protected static void Prefs(params (string key, int value)[] values)
    {
        foreach ((string key, int value) in values) PlayerPrefs.SetInt(key, value);
    }
}
