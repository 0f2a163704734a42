/*
 * Handles the in-game buttons by name. "pause" freezes time and swaps the other objects for the
 * pause panel, "resume" reverses this, and "mainmenu" and "restart" reset time before loading a
 * scene.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	[SerializeField]
	private GameObject pasuepanel;

	[SerializeField]
	private GameObject[] otherobj;





	private bool ispause;
	// Use this for initialization
	void Start () {


		AdsManager.Instance.HideBannner ();


	
	}

	public void BtnClick(string btname){

		if (btname == "pause") {

			pasuepanel.SetActive (true);

			ispause = true;

			foreach(GameObject ob in otherobj){

			 ob.SetActive (false);
			
			}

			AdsManager.Instance.ShowUnityaddAndHeyzapp();

			// A time scale of 0 halts time-driven motion and persists across scene loads, so every
			// branch that leaves this scene resets it to 1 first.
			Time.timeScale = 0f;
		} else if (btname == "resume") {

			pasuepanel.SetActive (false);

			ispause = false;

			foreach(GameObject obj in otherobj){

				obj.SetActive (true);
			
			}
			Time.timeScale = 1f;

		}
		else if (btname == "mainmenu") {

			Time.timeScale = 1f;

			MainMenuController_Script.isFromGamePlay = true;

			Application.LoadLevel (0);

		} 
		else if (btname == "restart") {

			Time.timeScale = 1f;

			Application.LoadLevel (Application.loadedLevel);
		
		}
	
	
	}
}
