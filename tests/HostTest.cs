using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

/// <summary>A test that plays the game through the host's commands, as a run of the program does.</summary>
public abstract class HostTest
{
    protected StringWriter log = new StringWriter();
    /// <summary>The [sdk] lines the phone SDK stand-ins printed.</summary>
    protected StringWriter sdk = new StringWriter();

    /// <summary>A start of the game at a scene, as a new run of the program: globals read again, no state left.</summary>
    protected void Launch(string scene = "1.PlaneShow")
    {
        Engine.Log = log;
        Console.SetOut(sdk);
        Scenes.Register();
        Scenes.Start(scene);
    }

    /// <summary>Runs the commands and returns what `show` printed; no script may have thrown.</summary>
    protected string Play(string commands)
    {
        StringWriter screen = new StringWriter();
        Commands.Run(new StringReader(commands), screen);
        Assert.DoesNotContain("Exception", log.ToString());
        return screen.ToString();
    }
}
