/*
 * Counts laps when cars cross the finish trigger and records each car's time on its third lap.
 * When the player reaches three laps, the race ends: results are computed and the game-over scene
 * is loaded.
 */
using System;
using UnityEngine;

[Serializable]
public class FinishLineController_Script : MonoBehaviour
{
    public StartUpSoundController_Script startUpSoundController;

    /// <summary>
    /// Looked up at runtime; gameOver tolerates it being absent.
    /// </summary>
    public virtual void Start() =>
        startUpSoundController = (StartUpSoundController_Script) FindObjectOfType(typeof(StartUpSoundController_Script)); 

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("playerCar"))
        {
            // Each entry into the trigger adds a lap. On exactly the third, the running race timer
            // is saved as that car's finish time.
            carsController_Script.player_lapCount++;
            if (carsController_Script.player_lapCount == 3)
                Timer_Script.player_Timer = Timer_Script.timer;
        }
        if (other.CompareTag("enemyCar1"))
        {
            carsController_Script.enemy1_lapCount++;
            if (carsController_Script.enemy1_lapCount == 3)
                Timer_Script.enemy1_Timer = Timer_Script.timer;
        }
        if (other.CompareTag("enemyCar2"))
        {
            carsController_Script.enemy2_lapCount++;
            if (carsController_Script.enemy2_lapCount == 3)
                Timer_Script.enemy2_Timer = Timer_Script.timer;
        }
        if (other.CompareTag("enemyCar3"))
        {
            carsController_Script.enemy3_lapCount++;
            if (carsController_Script.enemy3_lapCount == 3)
                Timer_Script.enemy3_Timer = Timer_Script.timer;
        }
        if (other.CompareTag("enemyCar4"))
        {
            carsController_Script.enemy4_lapCount++;
            if (carsController_Script.enemy4_lapCount == 3)
                Timer_Script.enemy4_Timer = Timer_Script.timer;
        }
        if (other.CompareTag("enemyCar5"))
        {
            carsController_Script.enemy5_lapCount++;
            if (carsController_Script.enemy5_lapCount == 3)
                Timer_Script.enemy5_Timer = Timer_Script.timer;
        }
        // Only the player's third lap ends the race. It is checked after the increments above, so
        // the player's finish time is already saved.
        if (carsController_Script.player_lapCount == 3)
            gameOver();
    }

    /// <summary>
    /// Timers are assigned and positions sorted before the scene loads, because the game-over
    /// screen reads Timer_Script.timePositionArray and tempHash when it is enabled.
    /// </summary>
    public virtual void gameOver()
    {
        Timer_Script.assignTimersToEachCar();
        Timer_Script.setPositionsAccordingToTime();
        if (startUpSoundController != null)
            startUpSoundController.SendMessage("setMenuBGMusic");
        Application.LoadLevel("gameOverScene");
    }
}
