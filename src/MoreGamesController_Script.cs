/*
 * Shows a single Back button, in a 1024x768 layout scaled to the screen, that returns to the main
 * menu.
 */
using System;

[System.Serializable]
public class MoreGamesController_Script : UnityEngine.MonoBehaviour
{
	private float originalWidth = 1024;
	
	private float originalHeight = 768;
	
	private UnityEngine.Vector3 scale;

	public UnityEngine.GUISkin skin;
	
	public virtual void Start()
	{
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
		// originalHeight - 120 puts the button at y 648 in the virtual layout, so its 100-unit
		// height ends 20 units above the bottom edge.
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(100, originalHeight - 120, 100, 100), "Back"))
			UnityEngine.Application.LoadLevel("mainMenuScene");
		UnityEngine.GUI.matrix = svMat;
	}
}
