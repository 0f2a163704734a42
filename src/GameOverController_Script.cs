/*
 * Fills the result board on the game-over screen and offers restart, main menu and an ad call.
 * OnEnable reads the sorted finish times from Timer_Script and writes each car's name and
 * formatted time into the matching row of text fields. Start schedules the ad and looks up shared
 * objects.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GameOverController_Script : MonoBehaviour
{
    private float originalWidth = 1024f;
    private float originalHeight = 768f;
    private Vector3 scale;
    public GUISkin skin;
    private GameObject[] destroyObjects;
    public StartUpSoundController_Script startUpSoundController;
    public Text[] playername;
    public Text[] playertime;
    public Texture gameOverTexture;
    public Texture resultboardTexture;
    public GUIStyle bgLayerStyle;
    public GUIStyle labelsSyle;
    public GUIStyle restartButtonSyle;
    public GUIStyle mainMenuButtonSyle;

    /// <summary>
    /// Called by name through Invoke in Start.
    /// </summary>
    public virtual void AdShow() => AdsManager.Instance.ShowHeyzapp();

    public virtual void MainMenu()
    {
        // Loads the scene at build index 0.
        Application.LoadLevel(0);
    }

    public virtual void Restart()
    {
        Application.LoadLevel("gamePlayScene");
    }

    /// <summary>
    /// Runs when the object is enabled, which reads the sorted results that gameOver prepared
    /// before the scene loaded.
    /// </summary>
    public virtual void OnEnable()
    {
        // Row i shows the i-th entry of the time-sorted order; tempHash maps that time value to its
        // car's name.
        for (var index = 0; index < playername.Length; index++)
        {
            // Each entry of timePositionArray is a finish time; tempHash maps that time to the
            // car's name, so row 0 shows the fastest car.
            if (index == 0)
                playername[0].text = Timer_Script.tempHash[Timer_Script.timePositionArray[0]].ToString();
            if (index == 1)
                playername[1].text = Timer_Script.tempHash[Timer_Script.timePositionArray[1]].ToString();
            if (index == 2)
                playername[2].text = Timer_Script.tempHash[Timer_Script.timePositionArray[2]].ToString();
            if (index == 3)
                playername[3].text = Timer_Script.tempHash[Timer_Script.timePositionArray[3]].ToString();
            if (index == 4)
                playername[4].text = Timer_Script.tempHash[Timer_Script.timePositionArray[4]].ToString();
            if (index == 5)
                playername[5].text = Timer_Script.tempHash[Timer_Script.timePositionArray[5]].ToString();
        }
        for (var index = 0; index < playertime.Length; index++)
        {
            // The entries are boxed, so each is unboxed to a float before being formatted for
            // display.
            if (index == 0)
                playertime[0].text =
                    Timer_Script.setTimeFormatforDisplay(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(Timer_Script.timePositionArray[0]));
            if (index == 1)
                playertime[1].text =
                    Timer_Script.setTimeFormatforDisplay(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(Timer_Script.timePositionArray[1]));
            if (index == 2)
                playertime[2].text =
                    Timer_Script.setTimeFormatforDisplay(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(Timer_Script.timePositionArray[2]));
            if (index == 3)
                playertime[3].text =
                    Timer_Script.setTimeFormatforDisplay(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(Timer_Script.timePositionArray[3]));
            if (index == 4)
                playertime[4].text =
                    Timer_Script.setTimeFormatforDisplay(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(Timer_Script.timePositionArray[4]));
            if (index == 5)
                playertime[5].text =
                    Timer_Script.setTimeFormatforDisplay(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(Timer_Script.timePositionArray[5]));
        }
    }

    public virtual void Start()
    {
       // Shows the ad a quarter of a second after start.
       Invoke("AdShow", 0.25f);
        // Gathers every object tagged "destroyObjectOnRestart" in the scene at start.
        destroyObjects = GameObject.FindGameObjectsWithTag("destroyObjectOnRestart");
        startUpSoundController =
            (StartUpSoundController_Script) FindObjectOfType(typeof(StartUpSoundController_Script));
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
    }
}
