using System;
using System.IO;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// dotnet run --project host [SCENE] [--data DIR] [--seed N]: starts at 1.PlaneShow or SCENE,
    /// keeps PlayerPrefs in DIR (else $GAME_DATA, else the working directory), then runs the
    /// commands of standard input. Exceptions of the game's scripts go to standard error.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string scene = "1.PlaneShow";
            string data = Environment.GetEnvironmentVariable("GAME_DATA");
            int seed = Environment.TickCount;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data") data = args[++i];
                else if (args[i] == "--seed") seed = int.Parse(args[++i]);
                else scene = args[i];
            }
            Engine.Reset(string.IsNullOrEmpty(data) ? Directory.GetCurrentDirectory() : data, seed);
            Scenes.Register();
            Scenes.Start(scene);
            Commands.Run(Console.In, Console.Out);
            Engine.Quit();
        }
    }
}
