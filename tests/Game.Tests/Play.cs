// Helpers for the tests: the game started through the host, with its own save folder.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play : IDisposable
{
    public readonly string Save = Path.Combine(Path.GetTempPath(), "cyrovan-test-" + Guid.NewGuid().ToString("N"));
    public int ExceptionsBefore;

    public Play()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Save);
        Start();
    }

    // Starts (or restarts) the game on the same save.
    public void Start()
    {
        ExceptionsBefore = UnityEngine.Debug.Exceptions;
        GameHost.Load();
    }

    public string Do(params string[] events)
    {
        string shown = "";
        foreach (string e in events) shown += GameHost.Do(e);
        return shown;
    }

    public T Find<T>(string name) where T : Component { return GameHost.Find(name).GetComponent<T>(); }

    public string Text(string name) { return Find<UILabel>(name).text; }

    public int Exceptions { get { return UnityEngine.Debug.Exceptions - ExceptionsBefore; } }

    public void Dispose()
    {
        if (Directory.Exists(Save)) Directory.Delete(Save, true);
    }
}
