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
    }

    protected void Start(int seed = 1)
    {
        SceneHost.Build(seed);
        SceneHost.Load();
        Assert.NotNull(GameObject.Find("UIMain"));
    }

    // A new start of the game on the same saves, as after quit.
    protected void Restart() { Start(2); }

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
