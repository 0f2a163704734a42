/*
 * Base class that rebuilds the game before each test. It gives tests short ways to send host
 * commands and to read objects, the loaded scene, music sources, drawn GUI text and the log. Tests
 * run one at a time because they share the host and the game's statics.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh, as the host example does, and drives it with its commands.
public abstract class GameTest
{
    /// <summary>
    /// Boots the scenes again and clears static flags that would otherwise carry over from the
    /// previous test.
    /// </summary>
    protected GameTest()
    {
        Scenes.Boot();
        quit.dialogShown = false;
        MainMenuController_Script.isFromGamePlay = false;
        PlayerCar_Script.disableControls = false;
        GarageCar_Script.freezeCar = false;
        GarageTarget2Controller_Script1.setTriggerOFF = false;
        carsController_Script.player_checkPoint = 0;
    }

    protected static List<string> Log => EngineHost.log;

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands)
            Program.Run(command);
    }

    protected static T Get<T>(string path) where T : Component => EngineHost.Find(path, true).GetComponent<T>();

    protected static string Scene => EngineHost.scenes[Application.loadedLevel].name;

    protected static AudioSource Music(string name) => Get<AudioSource>("StartUpController/" + name);

    /// <summary>
    /// Matches by substring against every recorded GUI draw, so quoted labels such as "1/6" can be
    /// checked.
    /// </summary>
    protected static bool Drawn(string line) => GUI.drawn.Any(d => d.Contains(line));

    protected static void NoErrors() => Assert.DoesNotContain(Log, line => line.Contains("Exception") || line.StartsWith("Error"));

    // The chosen car waits inside checkpoint 1 until the countdown has run.
    protected static void StartRace(int car = 1)
    {
        PlayerPrefs.SetInt("SelectedPlayerCar", car);
        Run("load gamePlayScene", $"trigger 1 PlayerCar{car}", "frames 91");
        Assert.True(Timer_Script.startRace);
    }
}
