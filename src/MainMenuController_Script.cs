/*
 * Draws the main menu over a full-screen background in a 1024x768 layout scaled to the screen. Its
 * buttons play the button sound and load the garage or the settings scene. On start it looks up
 * the sound controller and, when the player is returning from a race, asks it once to switch to
 * the menu music.
 */
using System;

[System.Serializable]
public class MainMenuController_Script : UnityEngine.MonoBehaviour
{
	private float originalWidth = 1024;
	
	private float originalHeight = 768;
	
	private UnityEngine.Vector3 scale;

	public UnityEngine.GUISkin skin;
	
	public StartUpSoundController_Script startUpSoundController;

	[System.NonSerialized]
	public static bool isFromGamePlay;
	
	public UnityEngine.GUIStyle bgLayerStyle;
	
	public UnityEngine.GUIStyle playButtonSyle;
	
	public UnityEngine.GUIStyle moreGamesButtonSyle;
	
	public UnityEngine.GUIStyle settingsButtonSyle;
	
	public virtual void Start()
	{
		// This may find nothing; every use below checks for null, so the menu still works without
		// sound.
		startUpSoundController = (StartUpSoundController_Script) UnityEngine.Object.FindObjectOfType(typeof(StartUpSoundController_Script));
		// Set by the pause menu when quitting a race; it switches the music back to the menu track
		// once, then is cleared.
		if (isFromGamePlay)
		{
			if (startUpSoundController != null)
				startUpSoundController.SendMessage("setMenuBGMusic");
			isFromGamePlay = false;
		}
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnGUI()
	{
		scale.x = UnityEngine.Screen.width / originalWidth;
		scale.y = UnityEngine.Screen.height / originalHeight;
		scale.z = 1;
		UnityEngine.Matrix4x4 svMat = UnityEngine.GUI.matrix;
		UnityEngine.GUI.skin = skin;
		UnityEngine.GUI.matrix = UnityEngine.Matrix4x4.TRS(UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity, scale);
		UnityEngine.GUI.skin.GetStyle("label").fontSize = 30;
		// The box covers the whole virtual 1024x768 area, so after scaling it fills the screen.
		UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, originalWidth, originalHeight), string.Empty, bgLayerStyle);
		// The menu buttons are hidden while the quit dialog is shown.
		if (!quit.dialogShown)
		{
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(525, 196, 458, 64), string.Empty, playButtonSyle))
			{
				if (startUpSoundController != null)
					startUpSoundController.SendMessage("playButtonSound");
				UnityEngine.Application.LoadLevel("carGarageScene");
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(525, 270, 458, 72), string.Empty, settingsButtonSyle))
			{
				if (startUpSoundController != null)
					startUpSoundController.SendMessage("playButtonSound");
				UnityEngine.Application.LoadLevel("settingsSoundMenu");
			}
		}
		// Restores the saved matrix so that the scaling does not carry into other GUI code.
		UnityEngine.GUI.matrix = svMat;
	}
}
