/*
 * Runs the main menu. On start it restores the sound setting saved under the PlayerPrefs key
 * "Sound" (1 on, 0 off, 1 when missing) to the button sprite and the audio listener. Escape
 * toggles the quit panel, and BuutonClick handles each named button: loading a scene, toggling
 * sound, quitting or rating.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

	[SerializeField]
	private GameObject Main_Menu;

	[SerializeField]
	private GameObject Quite_Panel;

	[SerializeField]
	private Sprite soundon;

	[SerializeField]
	private Sprite soundoff;

	[SerializeField]
	private Button soundbtn;




	// Use this for initialization
	void Start () {
		
		// On first run this writes the default, so the read below sees 1 rather than the 0 GetInt
		// returns for a missing key.
		if(!PlayerPrefs.HasKey("Sound")){

			PlayerPrefs.SetInt("Sound",1);

			AudioListener.pause=false;

		}

		if (PlayerPrefs.GetInt ("Sound") == 1) {

			soundbtn.GetComponent<Image>().sprite = soundon;

			AudioListener.pause = false;

		} else if (PlayerPrefs.GetInt ("Sound") == 0) {

			soundbtn.GetComponent<Image>().sprite = soundoff;

			AudioListener.pause = true;
		}
	}
	
	// Update is called once per frame
	void Update () {

	// Each Escape press flips the quit panel, and only opening it requests an ad.
	if (Input.GetKeyDown (KeyCode.Escape)&& !Quite_Panel.activeSelf) {

				Quite_Panel.SetActive(true);
		  AdsManager.Instance.ShowStartApp();

	} else if(Input.GetKeyDown (KeyCode.Escape)&& Quite_Panel.activeSelf) {

			Quite_Panel.SetActive(false);
		}
		
	}


	public void BuutonClick(string btnname){

		if (btnname == "carGarageScene") {

			Application.LoadLevel(btnname);
		} else if (btnname == "settingsSoundMenu") {

			Application.LoadLevel(btnname);
		} else if (btnname == "sound") {

			// A stored value other than 0 or 1 matches neither branch, so the press changes
			// nothing.
			int value = PlayerPrefs.GetInt ("Sound");

			if (value == 1) {

				PlayerPrefs.SetInt ("Sound", 0);

				soundbtn.GetComponent<Image>().sprite= soundoff;

				AudioListener.pause=true;

			} else if (value == 0 ) {

				PlayerPrefs.SetInt ("Sound", 1);

				soundbtn.GetComponent<Image>().sprite = soundon;

				AudioListener.pause = false;
			
			}


		
		} else if (btnname == "yes") {

			Application.Quit ();
		} else if (btnname == "no") {

			Quite_Panel.SetActive (false);
		
		}
		else if(btnname=="rate"){

			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.racinggame&hl=en");

		}
	
	

	}
}
