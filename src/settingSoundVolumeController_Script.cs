/*
 * Runs the settings screen, where the music and effects volumes are held as bar widths from 0 to
 * 300 in steps of 30. Start restores the saved widths and finds the sound controller. In OnGUI,
 * each plus or minus button changes a width, saves it to PlayerPrefs and sends the matching volume
 * message to the controller. Escape or the back button returns to the main menu.
 */
using UnityEngine;

[System.Serializable]
public class settingSoundVolumeController_Script : MonoBehaviour {
	
	float originalWidth = 1024.0f;  
	float originalHeight = 768.0f; 
	Vector3 scale;
	
	public GUISkin skin;	
	public StartUpSoundController_Script startUpSoundController;

	public Texture progressBarTexture;
	public Texture settingsTexture;
	public Texture progressBarBGTexture;
	/// <summary>
	/// Bar widths in layout pixels double as the stored volume levels, giving eleven steps from 0
	/// to 300.
	/// </summary>
	public int progressBarWidth_Sound = 300;
	public int progressBarWidth_FX = 300;

	public GUIStyle bgLayerStyle;
	public GUIStyle plusButtonStyle;
	public GUIStyle minusButtonStyle;
	public GUIStyle backButtonStyle;
	public GUIStyle musicLabelStyle; 
	public GUIStyle fxLabelStyle; 

// Use this for initialization
	public virtual void Start () {
		
		// Get the saved positions
		if (PlayerPrefs.HasKey("progressBarWidth_Sound"))
			progressBarWidth_Sound = PlayerPrefs.GetInt("progressBarWidth_Sound");
		else
			progressBarWidth_Sound = 30;
		
		// With no saved value, music starts at 30 and effects at 300; these are the same keys the
		// buttons write.
		if (PlayerPrefs.HasKey("progressBarWidth_FX"))
			progressBarWidth_FX = PlayerPrefs.GetInt("progressBarWidth_FX");		
		else
			progressBarWidth_FX = 300;
		
		// Looked up once at start and may be null if no such object exists, which every call on it
		// checks for.
		startUpSoundController = (StartUpSoundController_Script )FindObjectOfType(typeof(StartUpSoundController_Script));
	}
	
	// Update is called once per frame
	public virtual void Update () {

		// Escape matches the on-screen back button: click sound, then the main menu.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (startUpSoundController != null)
				startUpSoundController.SendMessage("playButtonSound");
			
			Application.LoadLevel("mainMenuScene");
		}		
		
	}

	public virtual void OnGUI(){
		
		scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight; // calculate vert scale
		scale.z = 1;
		
		
		Matrix4x4 svMat = GUI.matrix; // save current matrix
		
		GUI.skin = skin;
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);

		GUI.skin.label.fontSize = 30;	
		
		// A box the full layout size is drawn first as the backdrop behind everything else.
		GUI.Box(new Rect(0, 0, originalWidth, originalHeight),string.Empty, bgLayerStyle);
		GUI.DrawTexture(new Rect(650,90,272,30), settingsTexture, ScaleMode.StretchToFill, true, 10.0f); 			
		
		if(GUI.Button (new Rect(0,705,426,60), string.Empty, backButtonStyle)){
			if (startUpSoundController != null)
				startUpSoundController.SendMessage("playButtonSound");

			Application.LoadLevel("mainMenuScene");
		}
		
		// The background is always 300 wide and the fill over it uses the current width, so the
		// visible fraction is width/300; for example, 150 shows half.
		GUI.DrawTexture(new Rect(550,220,300,27), progressBarBGTexture, ScaleMode.StretchToFill, false, 10.0f); 
		GUI.DrawTexture(new Rect(550,220,progressBarWidth_Sound,27), progressBarTexture, ScaleMode.StretchToFill, true, 10.0f); 			
		if(GUI.Button (new Rect(860,202,52,60), string.Empty, plusButtonStyle)){			
			if (startUpSoundController != null)
				startUpSoundController.SendMessage("playButtonSound");

			
			// The width changes before it is saved, so the next Start restores the bar as it now
			// stands.
			soundProgressInc();
			PlayerPrefs.SetInt("progressBarWidth_Sound",progressBarWidth_Sound);
			if (startUpSoundController != null)
				startUpSoundController.SendMessage("soundVolumeInc");
		}
		if(GUI.Button (new Rect(488,202,52,60), string.Empty, minusButtonStyle)){
			if (startUpSoundController != null)
				startUpSoundController.SendMessage("playButtonSound");

			
			soundProgressDec();
			PlayerPrefs.SetInt("progressBarWidth_Sound",progressBarWidth_Sound);
			if (startUpSoundController != null)
				startUpSoundController.SendMessage("soundVolumeDec");
		}

		GUI.DrawTexture(new Rect(550,335,300,27), progressBarBGTexture, ScaleMode.StretchToFill, false, 10.0f); 
		GUI.DrawTexture(new Rect(550,335,progressBarWidth_FX,27), progressBarTexture, ScaleMode.StretchToFill, true, 10.0f); 			
		if(GUI.Button (new Rect(860,317,52,60), string.Empty, plusButtonStyle)){			
			if (startUpSoundController != null)
				startUpSoundController.SendMessage("playButtonSound");

			
			FXProgressInc();
			PlayerPrefs.SetInt("progressBarWidth_FX",progressBarWidth_FX);
			if (startUpSoundController != null)
				startUpSoundController.SendMessage("FXVolumeInc");
		}
		if(GUI.Button (new Rect(488,317,52,60), string.Empty, minusButtonStyle)){
			if (startUpSoundController != null)
				startUpSoundController.SendMessage("playButtonSound");

			
			FXProgressDec();
			PlayerPrefs.SetInt("progressBarWidth_FX",progressBarWidth_FX);
			if (startUpSoundController != null)
				startUpSoundController.SendMessage("FXVolumeDec");
		}

		GUI.Label(new Rect(650,170,200,200), "MUSIC",musicLabelStyle); 		
		GUI.Label(new Rect(595,285,200,200), "SOUNDS FX",musicLabelStyle); 		
		
		// restore matrix before returning
		GUI.matrix = svMat; // restore matrix
	}

	/// <summary>
	/// Steps by 30 only while below 300: 270 becomes 300, and at 300 presses do nothing, so widths
	/// starting on a multiple of 30 stay within 0 to 300.
	/// </summary>
	public virtual void soundProgressInc () {
		if (progressBarWidth_Sound < 300)
			progressBarWidth_Sound += 30;
	}
	
	/// <summary>
	/// Mirror of the increase, stopping at 0.
	/// </summary>
	public virtual void soundProgressDec () {
		if (progressBarWidth_Sound > 0)
			progressBarWidth_Sound -= 30;
	}

	public virtual void FXProgressInc () {
		if (progressBarWidth_FX < 300)
			progressBarWidth_FX += 30;
	}
	
	public virtual void FXProgressDec () {
		if (progressBarWidth_FX > 0)
			progressBarWidth_FX -= 30;
	}
}
