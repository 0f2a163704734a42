/*
 * Shows a quit dialog that the back key toggles; yes quits the app and no closes the dialog.
 */
using UnityEngine;

[System.Serializable]
public class quit : MonoBehaviour {

	[System.NonSerialized]
	public static bool dialogShown= false;
	public Texture quitex;
	public float w;
	
	public GUIStyle yes;
	public GUIStyle no; 	
	
	public float h;

	public virtual void Awake ()
	{
		w = Screen.width;
		h = Screen.height;
	}
	
	public virtual void Start () {
		
	}

	public virtual void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if(!dialogShown)dialogShown =true;
			else dialogShown=false;
		}		
		
	}

	public virtual void OnGUI () {
		if(dialogShown)
		{
		// The dialog is half the screen width with a 512:320 shape and centred: on 1280x720 it is
		// 640x400 at (320,160).
		GUI.DrawTexture(new Rect((Screen.width-Screen.width*0.5f)/2,(Screen.height-Screen.width*0.5f*320/512)/2,Screen.width*0.5f,Screen.width*0.5f*320/512),quitex,ScaleMode.StretchToFill,true,0);
		if(GUI.Button(new Rect(Screen.width*0.30f, Screen.height*0.62f, Screen.width*0.09f, Screen.width*0.07f),string.Empty,yes))Application.Quit();
		if(GUI.Button(new Rect(Screen.width*0.61f, Screen.height*0.62f, Screen.width*0.09f, Screen.width*0.07f),string.Empty,no))dialogShown =!dialogShown;
		}

	}
}
