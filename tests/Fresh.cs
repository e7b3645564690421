using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A fresh start for one test, as a new run of the program: the game's static fields back to their
/// first values, its own PlayerPrefs folder and a fixed random seed.
/// </summary>
static class Fresh
{
    public static string Start()
    {
        string folder = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        NewRun(folder);
        return folder;
    }

    /// <summary>Quits as the game does (PlayerPrefs saved) and starts again from the same folder.</summary>
    public static void Restart(string folder)
    {
        Engine.Quit();
        NewRun(folder);
    }

    static List<KeyValuePair<FieldInfo, object>> firstValues;

    static void NewRun(string folder)
    {
        if (firstValues == null)
        {
            firstValues = new List<KeyValuePair<FieldInfo, object>>();
            foreach (Type type in typeof(GameData).Assembly.GetTypes())
            {
                if (type.ContainsGenericParameters) continue;
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsLiteral && !field.IsInitOnly) firstValues.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
                }
            }
        }
        foreach (KeyValuePair<FieldInfo, object> first in firstValues)
        {
            Array array = first.Value as Array;
            first.Key.SetValue(null, array != null ? array.Clone() : first.Value);
        }
        Engine.Reset(folder, 1);
    }
}
