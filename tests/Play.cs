// Loads the example's scene on a fresh data folder and drives it with the player's typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    protected readonly string data = Directory.CreateTempSubdirectory().FullName;
    protected readonly List<string> log = new List<string>();

    protected Play()
    {
        Application.persistentDataPath = data;
        Application.logMessageReceived += OnLog;
    }

    void OnLog(string message, string stackTrace, LogType type) { log.Add(message); }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        PlayerLoop.Reset();
        Directory.Delete(data, true);
    }

    /// <summary>Starts the game; unless told otherwise, the first start and the novice guide are behind the player.</summary>
    protected void Start(SystemLanguage language = SystemLanguage.Chinese, bool firstStart = false, bool guideDone = true, int width = 1080, int height = 1920)
    {
        if (!firstStart) PlayerPrefs.SetInt("key_FirstOpen", 1);
        if (guideDone) PlayerPrefs.SetInt("key_guide", 1);
        Scene.Load(data, language, width, height);
    }

    protected void Do(params string[] lines)
    {
        foreach (var line in lines) Assert.Equal("", Commands.Run(line));
    }

    /// <summary>What the screen shows of the active object at path (a path's end will do); null when it is not shown.</summary>
    protected string Shown(string path)
    {
        foreach (var line in PlayerLoop.Describe().Split('\n'))
        {
            var name = line.Split(' ')[0];
            if (name == path || name.EndsWith("/" + path)) return line.Substring(name.Length).Trim();
        }
        return null;
    }

    protected T Get<T>(string path) { return PlayerLoop.FindPath(path).GetComponent<T>(); }

    protected bool Logged(string text) { return log.Any(l => l.Contains(text)); }

    protected static string Day(int daysAgo) { return DateTime.Now.AddDays(-daysAgo).ToString("yyyy-MM-dd"); }
}
