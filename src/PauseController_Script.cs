/*
 * Pauses the race from Escape or from an on-screen button. Both mute the SoundController_Script
 * volumes, play the button sound, set the static paused flag and disable player controls. While
 * paused, OnGUI draws an overlay with resume, restart and main-menu buttons, holds Time.timeScale
 * at 0 and shows an ad once per pause. A button press only sets a flag, which the same OnGUI call
 * then handles by restoring time, controls and engine volume before resuming or loading a scene.
 */
using System;

[System.Serializable]
public class PauseController_Script : UnityEngine.MonoBehaviour
{
	private float originalWidth = 1024;
	
	private float originalHeight = 768;
	
	private UnityEngine.Vector3 scale;
	
	public UnityEngine.GUISkin skin;
	
	[System.NonSerialized]
	public static bool paused;
	
	public bool resumed;
	
	public bool restarted;
	
	public bool called_mainMenu;
	
	public StartUpSoundController_Script startUpSoundController;
	
	public UnityEngine.GUIStyle pauseButtonStyle;
	
	public UnityEngine.GUIStyle bgLayerStyle;
	
	public UnityEngine.GUIStyle resumeButtonSyle;
	
	public UnityEngine.GUIStyle replayGamesButtonSyle;
	
	public UnityEngine.GUIStyle mainMenuButtonSyle;
	
	public UnityEngine.Texture pauseTexture;
	
	public bool startAppShown;
	
	private UnityEngine.GameObject goSA;
	
	public virtual void Start()
	{
		startUpSoundController = (StartUpSoundController_Script) UnityEngine.Object.FindObjectOfType(typeof(StartUpSoundController_Script));
		// paused is static, so it is reset here instead of carrying over from the previous race.
		paused = false;
	}
	
	public virtual void Update()
	{
		// Escape is ignored while already paused, so it cannot be used to resume.
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape) && !paused)
		{
			SoundController_Script.EVolume = 0;
			SoundController_Script.LVolume = 0;
			if (startUpSoundController != null)
				startUpSoundController.SendMessage("playButtonSound");
			paused = true;
			PlayerCar_Script.disableControls = true;
		}
	}
	
	public virtual void OnGUI()
	{
		scale.x = UnityEngine.Screen.width / originalWidth;
		scale.y = UnityEngine.Screen.height / originalHeight;
		scale.z = 1;
		UnityEngine.Matrix4x4 svMat = UnityEngine.GUI.matrix;
		UnityEngine.GUI.skin = skin;
		UnityEngine.GUI.matrix = UnityEngine.Matrix4x4.TRS(UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity, scale);
		UnityEngine.GUI.skin.GetStyle("button").fontSize = 20;
		if (paused)
		{
			UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, originalWidth, originalHeight), string.Empty, bgLayerStyle);
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(650, 90, 272, 30), pauseTexture);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(500, 130, 458, 82), string.Empty, resumeButtonSyle))
				resumed = true;
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(500, 195, 458, 82), string.Empty, replayGamesButtonSyle))
				restarted = true;
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(500, 270, 458, 82), string.Empty, mainMenuButtonSyle))
				called_mainMenu = true;
			// startAppShown is cleared whenever OnGUI runs unpaused, so the ad shows again on the
			// next pause.
			if (!startAppShown)
			{
				AdsManager.Instance.ShowUnityaddAndHeyzapp();
				startAppShown = true;
			}
			// Set on every paused frame; each exit branch below sets it back to 1 before leaving.
			UnityEngine.Time.timeScale = 0;
			if (resumed)
			{
				if (startUpSoundController != null)
					startUpSoundController.SendMessage("playButtonSound");
				UnityEngine.Time.timeScale = 1;
				PlayerCar_Script.disableControls = false;
				resumed = false;
				paused = false;
				// Engine volume is taken from the button sound's volume, while LVolume stays at 0.
				SoundController_Script.EVolume = StartUpSoundController_Script.buttonSound.volume;
				SoundController_Script.LVolume = 0;
			}
			// Restart resets time and controls, clears paused and loads the race again.
			if (restarted)
			{
				if (startUpSoundController != null)
					startUpSoundController.SendMessage("playButtonSound");
				UnityEngine.Time.timeScale = 1;
				PlayerCar_Script.disableControls = false;
				restarted = false;
				paused = false;
				UnityEngine.Application.LoadLevel("gamePlayScene");
				SoundController_Script.EVolume = StartUpSoundController_Script.buttonSound.volume;
				SoundController_Script.LVolume = 0;
			}
			if (called_mainMenu)
			{
				// Tells the main menu to switch back to the menu music once when it starts.
				MainMenuController_Script.isFromGamePlay = true;
				if (startUpSoundController != null)
					startUpSoundController.SendMessage("playButtonSound");
				UnityEngine.Time.timeScale = 1;
				PlayerCar_Script.disableControls = false;
				UnityEngine.Application.LoadLevel("mainMenuScene");
				called_mainMenu = false;
				paused = false;
				SoundController_Script.EVolume = StartUpSoundController_Script.buttonSound.volume;
				SoundController_Script.LVolume = 0;
			}
		}
		else
		{
			if (startAppShown)
				startAppShown = false;
			// The pause button is hidden whenever controls are disabled, not only while paused.
			if (!PlayerCar_Script.disableControls)
			{
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(877, 238, 149, 99), string.Empty, pauseButtonStyle))
				{
					SoundController_Script.EVolume = 0;
					SoundController_Script.LVolume = 0;
					if (startUpSoundController != null)
						startUpSoundController.SendMessage("playButtonSound");
					paused = true;
					PlayerCar_Script.disableControls = true;
				}
			}
		}
		UnityEngine.GUI.matrix = svMat;
	}
}
