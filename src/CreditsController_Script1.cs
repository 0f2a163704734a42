/*
 * Credits screen whose only control is a Back button to the main menu, drawn in 1024x768 layout
 * space scaled to the actual screen.
 */
using System;
using UnityEngine;

[Serializable]
public class CreditsController_Script1 : MonoBehaviour
{
    private float originalWidth = 1024f;
    private float originalHeight = 768f;
    private Vector3 scale;
    public GUISkin skin;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        // On a 2048x1536 screen the scale is (2,2,1), so the button at (100,648) in layout space
        // is drawn at (200,1296).
        scale.x = Screen.width / originalWidth;
        scale.y = Screen.height / originalHeight;
        scale.z = 1;
        var matrix = GUI.matrix;
        GUI.skin = skin;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
        GUI.skin.label.fontSize = 30;
        if (GUI.Button(new Rect(100, originalHeight - 120, 100, 100), "Back"))
            Application.LoadLevel("mainMenuScene");
        // Restores the saved matrix so later OnGUI drawing is not scaled again.
        GUI.matrix = matrix;
    }
}
