/*
 * Runs the car-selection garage. It shows one car at a time and steps a 1-based counter through
 * grageCarsArray, saving the choice in PlayerPrefs under SelectedPlayerCar. A switch is a
 * handshake with the two target scripts. A collision reported by GarageTarget1Controller_Script
 * freezes the car and unlocks the next and previous buttons. A press shows the new car, makes
 * targetArray[0]'s collider a trigger and clears both flags. A collision reported by
 * GarageTarget2Controller_Script1 sets setTriggerOFF, and Update then restores the collider, hides
 * the old car and saves the counter.
 */
using System;

[System.Serializable]
public class GarageController_Script : UnityEngine.MonoBehaviour
{
	private float originalWidth = 1024;
	
	private float originalHeight = 768;
	
	private UnityEngine.Vector3 scale;
	
	public UnityEngine.GUISkin skin;
	
	/// <summary>
	/// 1-based index of the shown car, so its array index is one less; the button checks keep it
	/// between 1 and 6.
	/// </summary>
	private int carsButtonCounter = 1;
	
	public UnityEngine.GameObject[] grageCarsArray;
	
	public UnityEngine.GameObject[] targetArray;
	
	/// <summary>
	/// Direction of the last switch, which Update reads to find the car to hide: true means the old
	/// car is two below the counter, false means it is at the counter itself.
	/// </summary>
	private bool isNext;
	
	/// <summary>
	/// Set by a GarageTarget1Controller_Script collision and cleared by Start and by each switch,
	/// so a second press does nothing until another collision is reported.
	/// </summary>
	[System.NonSerialized]
	public static bool isNotDisableFunction;
	
	public StartUpSoundController_Script startUpSoundController;
	
	public UnityEngine.GUIStyle nextButtonStyle;
	
	public UnityEngine.GUIStyle previousButtonStyle;
	
	public UnityEngine.GUIStyle backButtonStyle;
	
	public UnityEngine.GUIStyle raceButtonStyle;
	
	public virtual void Start()
	{
		// The saved value is 1-based, so a stored 3 shows grageCarsArray[2]; with nothing saved
		// the first car is shown.
		if (UnityEngine.PlayerPrefs.HasKey("SelectedPlayerCar"))
		{
			carsButtonCounter = UnityEngine.PlayerPrefs.GetInt("SelectedPlayerCar");
			grageCarsArray[carsButtonCounter - 1].SetActive(true);
		}
		else
		{
			carsButtonCounter = 1;
			grageCarsArray[carsButtonCounter - 1].SetActive(true);
		}
		startUpSoundController = (StartUpSoundController_Script) UnityEngine.Object.FindObjectOfType(typeof(StartUpSoundController_Script));
		// Both cleared so nothing acts until a target collision in this scene sets them again.
		isNotDisableFunction = false;
		GarageTarget2Controller_Script1.setTriggerOFF = false;
	}
	
	public virtual void Update()
	{
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
		{
			if (startUpSoundController != null)
				startUpSoundController.SendMessage("playButtonSound");
			GarageCar_Script.freezeCar = false;
			UnityEngine.Application.LoadLevel("mainMenuScene");
		}
		// Runs on every frame while setTriggerOFF stays set, repeating the same writes until the
		// next switch clears the flag.
		if (GarageTarget2Controller_Script1.setTriggerOFF)
		{
			targetArray[0].GetComponent<UnityEngine.Collider>().isTrigger = false;
			if (isNext)
			{
				// After next, the counter already points one past the new car, so the old car is
				// at counter - 2: going from 2 to 3 hides grageCarsArray[1]. Its position is reset
				// before hiding, so it is at that spot when shown again.
				grageCarsArray[carsButtonCounter - 2].transform.localPosition = new UnityEngine.Vector3(-29.47121f, -11.43495f, -79.96838f);
				grageCarsArray[carsButtonCounter - 2].SetActive(false);
				UnityEngine.PlayerPrefs.SetInt("SelectedPlayerCar", carsButtonCounter);
			}
			else
			{
				// After previous, the old car is at the counter itself: going from 3 to 2 hides
				// grageCarsArray[2].
				grageCarsArray[carsButtonCounter].transform.localPosition = new UnityEngine.Vector3(-29.47121f, -11.43495f, -79.96838f);
				grageCarsArray[carsButtonCounter].SetActive(false);
				UnityEngine.PlayerPrefs.SetInt("SelectedPlayerCar", carsButtonCounter);
			}
		}
	}
	
	public virtual void OnGUI()
	{
		// Buttons are laid out for 1024x768 and scaled to the screen; on 2048x1536 the scale is 2,
		// so the race button at (572, 672) lands at (1144, 1344).
		scale.x = UnityEngine.Screen.width / originalWidth;
		scale.y = UnityEngine.Screen.height / originalHeight;
		scale.z = 1;
		UnityEngine.Matrix4x4 svMat = UnityEngine.GUI.matrix;
		UnityEngine.GUI.matrix = UnityEngine.Matrix4x4.TRS(UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity, scale);
		UnityEngine.GUI.skin = skin;
		UnityEngine.GUI.skin.GetStyle("button").fontSize = 30;
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(572, 672, 452, 96), string.Empty, raceButtonStyle))
		{
			// The counter is saved here directly, because Update saves it only after a switch.
			UnityEngine.PlayerPrefs.SetInt("SelectedPlayerCar", carsButtonCounter);
			if (startUpSoundController != null)
				startUpSoundController.SendMessage("playButtonSound");
			GarageCar_Script.freezeCar = false;
			UnityEngine.Application.LoadLevel("loadingScene");
		}
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(0, 672, 452, 96), string.Empty, backButtonStyle))
		{
			if (startUpSoundController != null)
				startUpSoundController.SendMessage("playButtonSound");
			GarageCar_Script.freezeCar = false;
			UnityEngine.Application.LoadLevel("mainMenuScene");
		}
		// On the last car the next button is hidden. The inner test also needs the unlock flag, so
		// a press while locked only plays the sound.
		if (carsButtonCounter < 6)
		{
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(920, 320, 74, 108), string.Empty, nextButtonStyle))
			{
				if (startUpSoundController != null)
					startUpSoundController.SendMessage("playButtonSound");
				if (carsButtonCounter < 6 && isNotDisableFunction == true)
				{
					// Each case runs the same steps. It unfreezes the car and clears setTriggerOFF
					// so that Update waits for the next collision. It turns the target collider
					// into a trigger and shows grageCarsArray[counter], which is the next car
					// because the counter is 1-based. Then it locks the buttons and advances.
					switch (carsButtonCounter)
					{
						case 1:
							GarageCar_Script.freezeCar = false;
							GarageTarget2Controller_Script1.setTriggerOFF = false;
							targetArray[0].GetComponent<UnityEngine.Collider>().isTrigger = true;
							grageCarsArray[carsButtonCounter].SetActive(true);
							isNext = true;
							isNotDisableFunction = false;
							carsButtonCounter++;
							break;
						case 2:
							GarageCar_Script.freezeCar = false;
							GarageTarget2Controller_Script1.setTriggerOFF = false;
							targetArray[0].GetComponent<UnityEngine.Collider>().isTrigger = true;
							grageCarsArray[carsButtonCounter].SetActive(true);
							isNext = true;
							isNotDisableFunction = false;
							carsButtonCounter++;
							break;
						case 3:
							GarageCar_Script.freezeCar = false;
							GarageTarget2Controller_Script1.setTriggerOFF = false;
							targetArray[0].GetComponent<UnityEngine.Collider>().isTrigger = true;
							grageCarsArray[carsButtonCounter].SetActive(true);
							isNext = true;
							isNotDisableFunction = false;
							carsButtonCounter++;
							break;
						case 4:
							GarageCar_Script.freezeCar = false;
							GarageTarget2Controller_Script1.setTriggerOFF = false;
							targetArray[0].GetComponent<UnityEngine.Collider>().isTrigger = true;
							grageCarsArray[carsButtonCounter].SetActive(true);
							isNext = true;
							isNotDisableFunction = false;
							carsButtonCounter++;
							break;
						case 5:
							GarageCar_Script.freezeCar = false;
							GarageTarget2Controller_Script1.setTriggerOFF = false;
							targetArray[0].GetComponent<UnityEngine.Collider>().isTrigger = true;
							grageCarsArray[carsButtonCounter].SetActive(true);
							isNext = true;
							isNotDisableFunction = false;
							carsButtonCounter++;
							break;
						case 6:
							GarageCar_Script.freezeCar = false;
							GarageTarget2Controller_Script1.setTriggerOFF = false;
							targetArray[0].GetComponent<UnityEngine.Collider>().isTrigger = true;
							grageCarsArray[carsButtonCounter].SetActive(true);
							isNext = true;
							isNotDisableFunction = false;
							carsButtonCounter++;
							break;
					}
				}
			}
		}
		if (carsButtonCounter > 1)
		{
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(30, 320, 74, 108), string.Empty, previousButtonStyle))
			{
				if (startUpSoundController != null)
					startUpSoundController.SendMessage("playButtonSound");
				if (carsButtonCounter > 1 && isNotDisableFunction == true)
				{
					// This mirrors the next switch: grageCarsArray[counter - 2] is the previous
					// car, so counter 4 shows grageCarsArray[2] and drops to 3.
					switch (carsButtonCounter)
					{
						case 2:
							GarageCar_Script.freezeCar = false;
							GarageTarget2Controller_Script1.setTriggerOFF = false;
							targetArray[0].GetComponent<UnityEngine.Collider>().isTrigger = true;
							grageCarsArray[carsButtonCounter - 2].SetActive(true);
							isNext = false;
							isNotDisableFunction = false;
							carsButtonCounter--;
							break;
						case 3:
							GarageCar_Script.freezeCar = false;
							GarageTarget2Controller_Script1.setTriggerOFF = false;
							targetArray[0].GetComponent<UnityEngine.Collider>().isTrigger = true;
							grageCarsArray[carsButtonCounter - 2].SetActive(true);
							isNext = false;
							isNotDisableFunction = false;
							carsButtonCounter--;
							break;
						case 4:
							GarageCar_Script.freezeCar = false;
							GarageTarget2Controller_Script1.setTriggerOFF = false;
							targetArray[0].GetComponent<UnityEngine.Collider>().isTrigger = true;
							grageCarsArray[carsButtonCounter - 2].SetActive(true);
							isNext = false;
							isNotDisableFunction = false;
							carsButtonCounter--;
							break;
						case 5:
							GarageCar_Script.freezeCar = false;
							GarageTarget2Controller_Script1.setTriggerOFF = false;
							targetArray[0].GetComponent<UnityEngine.Collider>().isTrigger = true;
							grageCarsArray[carsButtonCounter - 2].SetActive(true);
							isNext = false;
							isNotDisableFunction = false;
							carsButtonCounter--;
							break;
						case 6:
							GarageCar_Script.freezeCar = false;
							GarageTarget2Controller_Script1.setTriggerOFF = false;
							targetArray[0].GetComponent<UnityEngine.Collider>().isTrigger = true;
							grageCarsArray[carsButtonCounter - 2].SetActive(true);
							isNext = false;
							isNotDisableFunction = false;
							carsButtonCounter--;
							break;
					}
				}
			}
		}
		// Restores the matrix saved above so that later GUI drawing is not scaled.
		UnityEngine.GUI.matrix = svMat;
	}
}
