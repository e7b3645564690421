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

    /// <summary>
    /// Saved progress with tutorials 2 and 6 passed: the task list is drawn at random and can be
    /// swiped; and past the first play, so no tutorial step runs.
    /// </summary>
    protected static void PassTutorials()
    {
        PlayerPrefs.SetInt(GameData.IS_FIRST_PLAY, 0);
        PlayerPrefs.SetInt("haspassturtorial3", 1);
        PlayerPrefs.SetInt("haspassturtorial7", 1);
    }

    /// <summary>
    /// A player past the first tutorials starts a task of the method: menu, hangar (the battle
    /// plane's slot for a battle method), task; back and task again until a card of that method is
    /// dealt, drags to it, then startgame and the fly-in to the level.
    /// </summary>
    protected void StartTask(PlayingMethod.Method method)
    {
        Fresh.Start();
        PassTutorials();
        Launch();
        bool passenger = (int)method <= 6;
        Play("click play\nwait 1\nclick hanger\nwait 1\n" + (passenger ? "" : "click itemPlaneBtn3\nwait 1\n") + "click task\nwait 1\n");
        int card;
        while ((card = Array.FindIndex(TaskData.passengerTask, t => passenger && t.taskID == (int)method)) < 0
            && (card = Array.FindIndex(TaskData.battleTask, t => !passenger && t.taskID == (int)method)) < 0)
        {
            Play("click back\nwait 1\nclick hanger\nwait 1\nclick task\nwait 1\n");
        }
        for (int i = 0; i < card; i++) Play("mouse 900 360 down\nmouse 700 360 move\nmouse 700 360 up\nwait 0.5\n");
        Play("click startgame\nwait 4\n");
        Assert.Equal(passenger ? "4.level" : "3.level", Engine.SceneName);
        Assert.Equal(method, PlayingMethod.method);
    }
}
