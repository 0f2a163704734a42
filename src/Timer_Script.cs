using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The race clock: a three-second countdown, then the running race time, the six finish times
/// and the results order read by the game over screen.
/// </summary>
[Serializable]
public class Timer_Script : MonoBehaviour
{
    [NonSerialized]
    public static bool startRace;
    [NonSerialized]
    public static float timer;
    [NonSerialized]
    public static float player_Timer;
    [NonSerialized]
    public static float enemy1_Timer;
    [NonSerialized]
    public static float enemy2_Timer;
    [NonSerialized]
    public static float enemy3_Timer;
    [NonSerialized]
    public static float enemy4_Timer;
    [NonSerialized]
    public static float enemy5_Timer;
    /// <summary>
    /// Maps each finish time to its car's name.
    /// </summary>
    [NonSerialized]
    public static Hashtable tempHash = new Hashtable();
    /// <summary>
    /// The six finish times as boxed floats, fastest first.
    /// </summary>
    [NonSerialized]
    public static UnityScript.Lang.Array timePositionArray = new UnityScript.Lang.Array();

    // Statics outlive a scene load, so a new race clears them.
    public virtual void Start()
    {
        startRace = false;
        timer = 0;
        player_Timer = 0;
        enemy1_Timer = 0;
        enemy2_Timer = 0;
        enemy3_Timer = 0;
        enemy4_Timer = 0;
        enemy5_Timer = 0;
    }

    public virtual void Update()
    {
        // Before the start, timer counts the countdown; it is cleared when the race starts. It
        // grows by scaled time, so a pause stops it.
        timer += Time.deltaTime;
        if (!startRace && timer >= 3)
        {
            startRace = true;
            timer = 0;
        }
    }

    /// <summary>
    /// Gives each car that has not finished a time at its own pace: the time so far scaled by the
    /// three laps' checkpoints over the checkpoints it has passed.
    /// </summary>
    public static void assignTimersToEachCar()
    {
        int checkPointsPerLap = GameObject.FindGameObjectsWithTag("checkPoints").Length;
        float estimate(float time, int laps, int checkPoint) =>
            time != 0 ? time : timer * (3 * checkPointsPerLap) / (laps * checkPointsPerLap + Math.Max(checkPoint, 1));
        player_Timer = estimate(player_Timer, carsController_Script.player_lapCount, carsController_Script.player_checkPoint);
        enemy1_Timer = estimate(enemy1_Timer, carsController_Script.enemy1_lapCount, carsController_Script.enemy1_checkPoint);
        enemy2_Timer = estimate(enemy2_Timer, carsController_Script.enemy2_lapCount, carsController_Script.enemy2_checkPoint);
        enemy3_Timer = estimate(enemy3_Timer, carsController_Script.enemy3_lapCount, carsController_Script.enemy3_checkPoint);
        enemy4_Timer = estimate(enemy4_Timer, carsController_Script.enemy4_lapCount, carsController_Script.enemy4_checkPoint);
        enemy5_Timer = estimate(enemy5_Timer, carsController_Script.enemy5_lapCount, carsController_Script.enemy5_checkPoint);
    }

    public static void setPositionsAccordingToTime()
    {
        tempHash = new Hashtable();
        // A time equal to one already entered is raised by a hundredth until it is free, so each
        // car keeps its own entry.
        float enter(float time, string name)
        {
            while (tempHash.ContainsKey(time))
                time += 0.01f;
            tempHash[time] = name;
            return time;
        }
        timePositionArray = new UnityScript.Lang.Array(enter(player_Timer, "Player"), enter(enemy1_Timer, "Enemy 1"),
            enter(enemy2_Timer, "Enemy 2"), enter(enemy3_Timer, "Enemy 3"), enter(enemy4_Timer, "Enemy 4"),
            enter(enemy5_Timer, "Enemy 5"));
        timePositionArray.sort();
    }

    /// <summary>
    /// Minutes, seconds and hundredths, e.g. 83.456 gives "01:23:45".
    /// </summary>
    public static string setTimeFormatforDisplay(float time) =>
        string.Format("{0:00}:{1:00}:{2:00}", (int)(time / 60), (int)(time % 60), (int)(time * 100 % 100));
}
