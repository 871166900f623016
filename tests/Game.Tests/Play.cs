// Helpers for the tests: the game started through the host, with its own save folder.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play : IDisposable
{
    /// <summary>
    /// Every instance gets its own folder under the temp path, so tests never share a save. Dispose
    /// deletes it.
    /// </summary>
    public readonly string Save = Path.Combine(Path.GetTempPath(), "cyrovan-test-" + Guid.NewGuid().ToString("N"));
    public int ErrorsBefore;

    // A new player, or one past the tutorial: the bag's weapon, face and armor on, attack and Slash one level up, as the tutorial leaves them.
    public Play(bool pastTutorial = false)
    {
        // Set before the first load, so that every save the game writes lands in Save.
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Save);
        if (pastTutorial)
        {
            Directory.CreateDirectory(Save);
            string player = Path.Combine(Resources.Root, "Player");
            // Edits the shipped player save as the tutorial's end would. Step 4001 becomes 4023
            // and the equip slots become 1|3|2, the values TutorialTests reads at its end.
            File.WriteAllText(Path.Combine(Save, "Inven.txt"), File.ReadAllText(Path.Combine(player, "Inven.txt"))
                .Replace("|4001|", "|4023|").Replace("-1|3|-1|-1|-1", "1|3|2|-1|-1"));
            // Stat 5 and skill 1101 go from level 1 to 2, the two upgrades the tutorial makes.
            File.WriteAllText(Path.Combine(Save, "Ability.txt"), File.ReadAllText(Path.Combine(player, "Ability.txt"))
                .Replace("\n5|1\n", "\n5|2\n").Replace("\n1101|1\n", "\n1101|2\n"));
        }
        Start();
    }

    // Starts (or restarts) the game on the same save.
    public void Start()
    {
        // The error count restarts with every Start, so Errors covers only this run.
        ErrorsBefore = UnityEngine.Debug.Errors;
        GameHost.Load();
    }

    public string Do(params string[] events)
    {
        string shown = "";
        // The output of every event is joined, so "show" results can be searched with Contains.
        foreach (string e in events) shown += GameHost.Do(e);
        return shown;
    }

    // Holds the move stick pushed that way for a while.
    public string Walk(int dx, int dy, float seconds)
    {
        return Do("press MoveControl", "drag MoveControl " + dx + " " + dy, "wait " + seconds, "release MoveControl");
    }

    // Swings the skill stick left and right, casting, that many times.
    public void Fight(int times)
    {
        // Drags are relative. From 60, a drag of -120 puts the stick at -60, and 120 brings it
        // back to 60.
        Do("press AttackControl", "drag AttackControl 60 0");
        for (int i = 0; i < times; i++)
            foreach (int dx in new[] { -120, 120 })
            {
                Do("wait 1.2", "drag AttackControl " + dx + " 0");
                for (int j = 0; j < 3; j++) Do("wait 0.15", "drag AttackControl 0 0");
            }
        Do("release AttackControl");
    }

    // Steers the move stick until the player stands at (x, z).
    public void GoTo(float x, float z)
    {
        Transform player = GameManager.Instance.playerActor.transform;
        Vector2 stick = Vector2.zero;
        Do("press MoveControl");
        // At most 200 steps of 0.1 s, about 20 s of game time. It returns without failing if the
        // spot is not reached.
        for (int i = 0; i < 200; i++)
        {
            Vector3 way = new Vector3(x - player.position.x, 0, z - player.position.z);
            if (way.magnitude < 0.3f) break;
            Vector2 aim = new Vector2(way.x, way.z).normalized * 40;
            // Sends only the change from the last aim, since drags are relative. InvariantCulture
            // keeps the decimal point a dot in any locale.
            Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "drag MoveControl {0} {1}", aim.x - stick.x, aim.y - stick.y), "wait 0.1");
            stick = aim;
        }
        Do("release MoveControl");
    }

    // What the game logs while it does that.
    public static string Logged(Action act)
    {
        string logged = "";
        Action<string> print = UnityEngine.Debug.Output;
        UnityEngine.Debug.Output = line => { logged += line + "\n"; print(line); };
        // finally restores the previous printer even when act throws.
        try { act(); } finally { UnityEngine.Debug.Output = print; }
        return logged;
    }

    public T Find<T>(string name) where T : Component { return GameHost.Find(name).GetComponent<T>(); }

    public string Text(string name) { return Find<UILabel>(name).text; }

    public int Errors { get { return UnityEngine.Debug.Errors - ErrorsBefore; } }

    public void Dispose()
    {
        // Deletes the whole folder, including every file the game wrote.
        if (Directory.Exists(Save)) Directory.Delete(Save, true);
    }
}
