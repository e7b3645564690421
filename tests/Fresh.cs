using System.IO;
using UnityEngine;

/// <summary>A fresh engine for one test: its own PlayerPrefs folder and a fixed random seed.</summary>
static class Fresh
{
    public static string Start()
    {
        string folder = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        Engine.Reset(folder, 1);
        return folder;
    }

    /// <summary>Saves PlayerPrefs as a quitting game does, and starts again from the same folder.</summary>
    public static void Restart(string folder)
    {
        Engine.Quit();
        Engine.Reset(folder, 1);
    }
}
