using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the start does, with its own save folder and random seed.
public abstract class GameTest : IDisposable
{
    protected readonly string m_Saves;

    protected GameTest()
    {
        m_Saves = Path.Combine(Path.GetTempPath(), "tilepair-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(m_Saves);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", m_Saves);
        OnePF.OpenIAB.PaysForTest(false);
        FB.Logout();
    }

    protected void Start(int seed = 1)
    {
        SceneHost.Build(seed);
        SceneHost.Load();
        Assert.NotNull(GameObject.Find("UIMain"));
    }

    // A new start of the game on the same saves, as after quit.
    protected void Restart() { Start(2); }

    // The story map, past the story dialogs.
    protected void OpenStory()
    {
        Tap("StoryBtn");
        Wait(1);
        PastDialogs();
    }

    // Taps Next through the story dialogs on screen.
    protected void PastDialogs()
    {
        while (GameObject.Find("UIMentDlg") != null) { Tap("UIMentDlg/NextBtn"); Wait(0.5f); }
    }

    // An item flown in and tapped, as the play window spawns one.
    protected void PickUp(int item)
    {
        Scene.m_PlayWnd.m_Game.InstantiateItem(item);
        Wait(0.3f);
        Tap(PlayGame.m_ItemName[item - 1]);
    }

    // A stage started as the stage map starts it; the tutorial is taken as seen unless asked for.
    protected void PlayStage(int stage, bool tutorial = false)
    {
        PlayerInfo.m_isTutorial = tutorial ? 0 : 1;
        PlayerInfo.m_StageNo = stage;
        Scene.OnStartGame();
        Wait(3);
    }

    protected string Screen() { return string.Join("\n", SceneHost.Show()); }

    protected void Tap(string name)
    {
        Assert.True(SceneHost.Tap(name), name + " is not on screen:\n" + Screen());
    }

    protected void Wait(float seconds) { SceneHost.Run(seconds); }

    protected T Window<T>(string name) where T : Component
    {
        GameObject go = GameObject.Find(name);
        return go == null ? null : go.GetComponent<T>();
    }

    public void Dispose()
    {
        Assert.Empty(Host.Errors);
        try { Directory.Delete(m_Saves, true); } catch (IOException) { }
    }
}

public static class Play
{
    // Taps one free pair of the same type; false when none is left.
    public static bool Pair()
    {
        var free = SceneHost.Board().Where(t => t.Value.EndsWith("free")).ToList();
        foreach (var a in free)
            foreach (var b in free)
                if (string.CompareOrdinal(a.Key, b.Key) < 0 && a.Value == b.Value)
                {
                    SceneHost.Tap(a.Key);
                    SceneHost.Tap(b.Key);
                    SceneHost.Run(0.8f);
                    return true;
                }
        return false;
    }

    // Plays pairs until none is free or the board is gone.
    public static void Pairs(int most = 100)
    {
        for (int i = 0; i < most && Pair(); i++) { }
    }
}
