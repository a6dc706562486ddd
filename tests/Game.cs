using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's statics are shared: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example's own scenes through the stand-in, as the example does; the settings go to a file of their own.
static class Game
{
    /// <summary>
    /// Every run keeps its settings in a new temporary file, so values saved by an earlier run are
    /// never read back by these tests.
    /// </summary>
    static Game() => Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());

    // A start with no saved settings, or the next start, which reads back what was saved.
    public static void Start(bool fresh = true)
    {
        if (fresh)
            PlayerPrefs.DeleteAll();
        // Cleared before the start, so the start-up sounds are the first events a test sees.
        Engine.events.Clear();
        Program.Start();
    }

    public static void Do(params string[] commands)
    {
        // A command that returns any text fails the test.
        foreach (var command in commands)
            Assert.Equal("", Program.Do(command));
    }

    // With the tutorial on, as at a first start: the level list, level 1, then the info screen's Play.
    public static MenuControl Level1()
    {
        Do("click Play", "click level1", "click Play");
        return Find<MenuControl>("GameController");
    }

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static string Text(string name) => Find<Text>(name).text;
    public static Vector3 Position(string name) => GameObject.Find(name).transform.position;
}
