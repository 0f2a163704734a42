/*
 * Drives a front-wheel car every frame. Update turns wheel rpm into an engine RPM, lets ShiftGears
 * choose a gear from it, then applies torque scaled by speedFactor and steering from the keyboard
 * axis or device tilt. Arrow keys and the IMGUI buttons drawn in OnGUI write the same state
 * (speedFactor, rigidbody drag and the camera cycle counter), so either can accelerate, brake,
 * reverse, turn the car to a checkpoint's rotation or switch views. Start must run first because
 * it caches the sorted checkpoints and the sound object that Update uses. Trigger callbacks keep
 * offRoad current, and offRoad sets the drag.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerCar_Script : MonoBehaviour
{
	public WheelCollider FrontLeftWheel;

	public WheelCollider FrontRightWheel;

	/// <summary>
	/// Must hold at least one ratio, and CurrentGear must index into it, because Update indexes
	/// GearRatio[CurrentGear] every frame.
	/// </summary>
	public float[] GearRatio;

	public int CurrentGear;

	public float EngineTorque = 600f;

	public float MaxEngineRPM = 3000f;

	public float MinEngineRPM = 1000f;

	/// <summary>
	/// Multiplies motor torque: 1 drives forward, 0 cuts torque and -1 drives in reverse.
	/// </summary>
	public float speedFactor;

	public float throttle = 10f;

	private float EngineRPM;

	private GameObject[] checkPointsArray;

	/// <summary>
	/// Static, so it is shared by every instance; while true, keyboard and button input are
	/// ignored, but physics, gearing and the speedometer still update.
	/// </summary>
	[NonSerialized]
	public static bool disableControls;

	[NonSerialized]
	public static int packageBarWidth = 500;

	private float originalWidth = 1024f;

	private float originalHeight = 768f;

	private Vector3 scale;

	public GUISkin skin;

	public bool offRoad;

	public int speedoMeter;

	public GameObject carFollowSoundGO;

	public Transform[] checkpointsArray;

	public StartUpSoundController_Script startUpSoundController;

	private int cameraCounter;

	public Texture bgLayertopTexture;

	public Texture bgLayerbottomTexture;

	public GUIStyle raceButtonStyle;

	public GUIStyle brakeButtonStyle;

	public GUIStyle reverseButtonStyle;

	public GUIStyle resetButtonStyle;

	public GUIStyle cameraButtontStyle;

	public GUIStyle speedTextStyle;

	public bool race;

	public virtual void Start()
	{
		GetComponent<Rigidbody>().centerOfMass = new Vector3(0.01f, 0, 0);
		// Sorted so that carsController_Script.player_checkPoint, which is 1-based, can be used as
		// an index into this array when turning the car.
		checkPointsArray = GameObject.FindGameObjectsWithTag("checkPoints");
		checkPointsArray = SortingGO_Script.SortArray(checkPointsArray);
		startUpSoundController = (StartUpSoundController_Script)UnityEngine.Object.FindObjectOfType(typeof(StartUpSoundController_Script));
		startUpSoundController.SendMessage("setGamePlayBGMusic");
		carFollowSoundGO = GameObject.Find("StartUpController");
		cameraCounter = 0;
		// The front camera starts disabled so the main camera is in use, which matches
		// cameraCounter 0.
		GameObject.Find("frontCamera").camera.enabled = false;
	}

	public virtual void Update()
	{
		GetComponent<Rigidbody>().drag = GetComponent<Rigidbody>().velocity.magnitude / 250;
		// Averages the two front wheels and multiplies by the current ratio; for example, wheel
		// rpm of 500 and 520 with ratio 4 gives 2040.
		EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2 * GearRatio[CurrentGear];
		ShiftGears();
		// For example, 600 torque with ratio 4 and speedFactor 1 gives 150 per wheel; lower gears
		// get more torque.
		FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * speedFactor;
		FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * speedFactor;
		// The keyboard axis takes precedence; tilt is used only when the axis reads exactly zero.
		// Either input gives at most about ±10 degrees.
		if (Input.GetAxis("Horizontal") != 0)
		{
			FrontLeftWheel.steerAngle = 10 * Input.GetAxis("Horizontal");
			FrontRightWheel.steerAngle = 10 * Input.GetAxis("Horizontal");
		}
		else
		{
			FrontLeftWheel.steerAngle = 10 * Input.acceleration.x;
			FrontRightWheel.steerAngle = 10 * Input.acceleration.x;
		}
		if (offRoad)
		{
			GetComponent<Rigidbody>().drag = 0.1f;
		}
		else
		{
			GetComponent<Rigidbody>().drag = 0;
		}
		// Truncates speed times 1.2, so 25 units per second shows as 30.
		speedoMeter = (int) (GetComponent<Rigidbody>().velocity.magnitude * 1.2f);
		carFollowSoundGO.transform.position = transform.position;
		if (!disableControls)
		{
			if (Input.GetKey(KeyCode.UpArrow))
			{
				race = true;
				// Input changes speedFactor only after the timer has started the race, so the car
				// cannot move early.
				if (Timer_Script.startRace)
				{
					speedFactor = 1;
				}
			}
			else if (Input.GetKeyUp(KeyCode.UpArrow))
			{
				race = false;
				if (Timer_Script.startRace)
				{
					speedFactor = 0;
				}
			}
			if (Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.B))
			{
				if (Timer_Script.startRace)
				{
					GetComponent<Rigidbody>().drag = 4;
				}
			}
			if (Input.GetKey(KeyCode.DownArrow))
			{
				if (Timer_Script.startRace)
				{
					speedFactor = -1;
				}
			}
			if (Input.GetKeyDown(KeyCode.R))
			{
				if (Timer_Script.startRace && carsController_Script.player_checkPoint > 0)
				{
					// Copies the checkpoint's y angle into the car's; the other angles and position
					// are left unchanged.
					float checkPointRotationY = checkPointsArray[carsController_Script.player_checkPoint - 1].transform.localEulerAngles.y;
					Vector3 localEulerAngles = transform.localEulerAngles;
					localEulerAngles.y = checkPointRotationY;
					transform.localEulerAngles = localEulerAngles;
				}
			}
			if (Input.GetKeyDown(KeyCode.C))
			{
				// Cycles through three views: a far follow camera (30, 8), then the front camera,
				// then back to the main camera at (16, 6).
				if (cameraCounter == 0)
				{
					CameraSmoothFollow_Script.distance = 30;
					CameraSmoothFollow_Script.height = 8;
					cameraCounter = 1;
				}
				else
				{
					if (cameraCounter == 1)
					{
						GameObject.Find("frontCamera").camera.enabled = true;
						GameObject.Find("Main Camera").camera.enabled = false;
						cameraCounter = 2;
					}
					else
					{
						if (cameraCounter == 2)
						{
							GameObject.Find("frontCamera").camera.enabled = false;
							GameObject.Find("Main Camera").camera.enabled = true;
							CameraSmoothFollow_Script.distance = 16;
							CameraSmoothFollow_Script.height = 6;
							cameraCounter = 0;
						}
					}
				}
			}
		}
	}

	public virtual void FixedUpdate()
	{
	}

	public virtual void ShiftGears()
	{
		int targetGear;
		// Upshift: when RPM reaches the maximum, pick the lowest gear whose ratio times the left
		// wheel rpm stays below it. For example, with ratios {4.31, 2.71}, 800 rpm and a maximum
		// of 3000: 3448 is too high and 2168 fits, so gear 1 is chosen. If no gear fits, the
		// current gear is kept.
		if (EngineRPM >= MaxEngineRPM)
		{
			targetGear = CurrentGear;
			for (int gear = 0; gear < GearRatio.Length; gear++)
			{
				if (FrontLeftWheel.rpm * GearRatio[gear] < MaxEngineRPM)
				{
					targetGear = gear;
					break;
				}
			}
			CurrentGear = targetGear;
		}
		// Downshift: scanning from the highest gear down, pick the first gear whose product
		// exceeds the minimum.
		if (EngineRPM <= MinEngineRPM)
		{
			targetGear = CurrentGear;
			for (int gear = GearRatio.Length - 1; gear >= 0; gear--)
			{
				if (FrontLeftWheel.rpm * GearRatio[gear] > MinEngineRPM)
				{
					targetGear = gear;
					break;
				}
			}
			CurrentGear = targetGear;
		}
	}

	public virtual void OnGUI()
	{
		// Layout uses 1024x768 reference coordinates scaled to the screen; for example, a
		// 2048x1536 screen gives a scale of 2.
		scale.x = Screen.width / originalWidth;
		scale.y = Screen.height / originalHeight;
		scale.z = 1;
		Matrix4x4 matrix = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		GUI.skin = skin;
		GUI.skin.button.fontSize = 30;
		GUI.skin.label.fontSize = 40;
		GUI.DrawTexture(new Rect(0, 68, originalWidth, 171), bgLayertopTexture);
		GUI.DrawTexture(new Rect(0, 643, originalWidth, 125), bgLayerbottomTexture);
		if (!disableControls)
		{
			// Acts only while the up arrow has not set race, and on release only while the down
			// arrow is not held, so it does not zero the keyboard's speedFactor each frame.
			if (GUI.RepeatButton(new Rect(930, 630, 80, 120), string.Empty, raceButtonStyle))
			{
				if (!race)
				{
					if (Timer_Script.startRace)
					{
						speedFactor = 1;
					}
				}
			}
			else
			{
				if (!race && !Input.GetKey(KeyCode.DownArrow))
				{
					if (Timer_Script.startRace)
					{
						speedFactor = 0;
					}
				}
			}
			if (GUI.RepeatButton(new Rect(12, 630, 80, 120), string.Empty, brakeButtonStyle))
			{
				if (Timer_Script.startRace)
				{
					GetComponent<Rigidbody>().drag = 4;
				}
			}
			if (GUI.RepeatButton(new Rect(274, 692, 234, 64), string.Empty, reverseButtonStyle))
			{
				if (Timer_Script.startRace)
				{
					speedFactor = -1;
				}
			}
			if (GUI.Button(new Rect(515, 692, 235, 64), string.Empty, resetButtonStyle))
			{
				if (Timer_Script.startRace && carsController_Script.player_checkPoint > 0)
				{
					float checkPointRotationY = checkPointsArray[carsController_Script.player_checkPoint - 1].transform.localEulerAngles.y;
					Vector3 localEulerAngles = transform.localEulerAngles;
					localEulerAngles.y = checkPointRotationY;
					transform.localEulerAngles = localEulerAngles;
				}
			}
			if (GUI.Button(new Rect(-1, 178, 128, 128), string.Empty, cameraButtontStyle))
			{
				if (cameraCounter == 0)
				{
					CameraSmoothFollow_Script.distance = 30;
					CameraSmoothFollow_Script.height = 8;
					cameraCounter = 1;
				}
				else
				{
					if (cameraCounter == 1)
					{
						GameObject.Find("frontCamera").camera.enabled = true;
						GameObject.Find("Main Camera").camera.enabled = false;
						cameraCounter = 2;
					}
					else
					{
						if (cameraCounter == 2)
						{
							GameObject.Find("frontCamera").camera.enabled = false;
							GameObject.Find("Main Camera").camera.enabled = true;
							CameraSmoothFollow_Script.distance = 16;
							CameraSmoothFollow_Script.height = 6;
							cameraCounter = 0;
						}
					}
				}
			}
		}
		GUI.Label(new Rect(460, 70, 100, 50), speedoMeter.ToString(), speedTextStyle);
		// Restores the saved matrix so that other GUI code is not drawn with this scale.
		GUI.matrix = matrix;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// offRoad stays false while the car is inside any road trigger and becomes true when it
		// leaves one.
		if (other.tag == "roadColliders")
		{
			offRoad = false;
		}
	}

	public virtual void OnTriggerStay(Collider other)
	{
		if (other.tag == "roadColliders")
		{
			offRoad = false;
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.tag == "roadColliders")
		{
			offRoad = true;
		}
	}
}
