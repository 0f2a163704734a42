/*
 * Tracks race progress for the player and five AI cars each frame and draws the race display.
 * Start resets the shared lap counters, activates the chosen player car and hands it to every AI
 * car. Update turns laps into weighted scores, ranks the player's score against the sorted enemy
 * scores, builds the lap text and checks which way the car faces against the last checkpoint.
 * OnGUI only draws the strings those steps leave behind.
 */
using UnityEngine;

[System.Serializable]
public class carsController_Script : MonoBehaviour {

	float originalWidth = 1024.0f;  
	float originalHeight = 768.0f; 
	Vector3 scale;

	public GUISkin skin;
	public GameObject[] playerCarArray;
	public GameObject [] enemyCarArray;
	/// <summary>
	/// Holds the five enemy scores; it is rewritten and re-sorted every frame, so its order does
	/// not follow enemy numbering.
	/// </summary>
	public UnityScript.Lang.Array positionArray = new UnityScript.Lang.Array();
	GameObject [] checkPointsArray; 

	[System.NonSerialized]
	public static int player_lapCount;
	[System.NonSerialized]
	public static int enemy1_lapCount;
	[System.NonSerialized]
	public static int enemy2_lapCount;
	[System.NonSerialized]
	public static int enemy3_lapCount;
	[System.NonSerialized]
	public static int enemy4_lapCount;
	[System.NonSerialized]
	public static int enemy5_lapCount;
	
	/// <summary>
	/// Lap bonus added to the checkpoint index, 1200 per finished lap, so a car a lap ahead
	/// outranks any car behind while checkpoint indices stay under 1200.
	/// </summary>
	public int player_lapCountCheck;
	public int enemy1_lapCountCheck;
	public int enemy2_lapCountCheck;
	public int enemy3_lapCountCheck;
	public int enemy4_lapCountCheck;
	public int enemy5_lapCountCheck;
	
	[System.NonSerialized]
	public static int player_checkPoint;
	[System.NonSerialized]
	public static int enemy1_checkPoint;
	[System.NonSerialized]
	public static int enemy2_checkPoint;
	[System.NonSerialized]
	public static int enemy3_checkPoint;
	[System.NonSerialized]
	public static int enemy4_checkPoint;
	[System.NonSerialized]
	public static int enemy5_checkPoint;
	
	public int player_Postion;
	public int enemy1_Postion;
	public int enemy2_Postion;
	public int enemy3_Postion;
	public int enemy4_Postion;
	public int enemy5_Postion;
	string positionText;
	
	string lapText;
	string wrongWayText;
	public GUIStyle randomTextStyle;
	public GUIStyle speedTextStyle;

	// Use this for initialization
	public virtual void Start () {
	
		player_lapCount = 0;
		enemy1_lapCount = 0;
		enemy2_lapCount = 0;
		enemy3_lapCount = 0;
		enemy4_lapCount = 0;
		enemy5_lapCount = 0;
		// The player's checkpoint is kept: the car starts inside checkpoint 1, which records it.
		enemy1_checkPoint = 0;
		enemy2_checkPoint = 0;
		enemy3_checkPoint = 0;
		enemy4_checkPoint = 0;
		enemy5_checkPoint = 0;
		
		checkPointsArray = GameObject.FindGameObjectsWithTag("checkPoints");

		//Activate the selected Player car
		playerCarArray[PlayerPrefs.GetInt("SelectedPlayerCar")-1].SetActive(true);

		// Get the array and sort
		checkPointsArray = SortingGO_Script.SortArray(checkPointsArray);

		// Every AI car receives the same active player car; the saved choice is 1-based, so a
		// stored 1 picks element 0. Every rival is driven by AI_Script3.
		GameObject.Find("Enemy_AICar01").GetComponent("AI_Script3").SendMessage("getPlayerCar", playerCarArray[PlayerPrefs.GetInt("SelectedPlayerCar")-1]); 
		GameObject.Find("Enemy_AICar02").GetComponent("AI_Script3").SendMessage("getPlayerCar", playerCarArray[PlayerPrefs.GetInt("SelectedPlayerCar")-1]); 
		GameObject.Find("Enemy_AICar03").GetComponent("AI_Script3").SendMessage("getPlayerCar", playerCarArray[PlayerPrefs.GetInt("SelectedPlayerCar")-1]);
		GameObject.Find("Enemy_AICar04").GetComponent("AI_Script3").SendMessage("getPlayerCar", playerCarArray[PlayerPrefs.GetInt("SelectedPlayerCar")-1]); 	 		 
		GameObject.Find("Enemy_AICar05").GetComponent("AI_Script3").SendMessage("getPlayerCar", playerCarArray[PlayerPrefs.GetInt("SelectedPlayerCar")-1]);
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		//manage laps
		manageCarLaps();
		
		//display current player position
		displayPositions();
		
		//display lap count
		displayLaps();
		
		//indicate wrong way going
		wrongWayIndication();
	}

	public virtual void manageCarLaps (){
		
		// Each switch maps laps 0 to 4 onto 0, 1200, 2400, 3600 or 4800; any other count leaves
		// the previous bonus in place.
		switch (player_lapCount) {
		case 0:
			player_lapCountCheck = 0;
			break;
		case 1:
			player_lapCountCheck = 1200;
			break;
		case 2:
			player_lapCountCheck = 2400;
			break;
		case 3:
			player_lapCountCheck = 3600;
			break;
		case 4:
			player_lapCountCheck = 4800;
			break;
		}
		switch (enemy1_lapCount) {
		case 0:
			enemy1_lapCountCheck = 0;
			break;
		case 1:
			enemy1_lapCountCheck = 1200;
			break;
		case 2:
			enemy1_lapCountCheck = 2400;
			break;
		case 3:
			enemy1_lapCountCheck = 3600;
			break;
		case 4:
			enemy1_lapCountCheck = 4800;
			break;
		}
		switch (enemy2_lapCount) {
		case 0:
			enemy2_lapCountCheck = 0;
			break;
		case 1:
			enemy2_lapCountCheck = 1200;
			break;
		case 2:
			enemy2_lapCountCheck = 2400;
			break;
		case 3:
			enemy2_lapCountCheck = 3600;
			break;
		case 4:
			enemy2_lapCountCheck = 4800;
			break;
		}
		switch (enemy3_lapCount) {
		case 0:
			enemy3_lapCountCheck = 0;
			break;
		case 1:
			enemy3_lapCountCheck = 1200;
			break;
		case 2:
			enemy3_lapCountCheck = 2400;
			break;
		case 3:
			enemy3_lapCountCheck = 3600;
			break;
		case 4:
			enemy3_lapCountCheck = 4800;
			break;
		}
		switch (enemy4_lapCount) {
		case 0:
			enemy4_lapCountCheck = 0;
			break;
		case 1:
			enemy4_lapCountCheck = 1200;
			break;
		case 2:
			enemy4_lapCountCheck = 2400;
			break;
		case 3:
			enemy4_lapCountCheck = 3600;
			break;
		case 4:
			enemy4_lapCountCheck = 4800;
			break;
		}
		switch (enemy5_lapCount) {
		case 0:
			enemy5_lapCountCheck = 0;
			break;
		case 1:
			enemy5_lapCountCheck = 1200;
			break;
		case 2:
			enemy5_lapCountCheck = 2400;
			break;
		case 3:
			enemy5_lapCountCheck = 3600;
			break;
		case 4:
			enemy5_lapCountCheck = 4800;
			break;
		}
	}
	
	public virtual void displayLaps (){
		lapText = player_lapCount + "/" + "2";
	}
	
	public virtual void displayPositions (){
		
		// Score is checkpoint index plus lap bonus, e.g. lap 1 at checkpoint 5 gives 1205, which
		// beats lap 0 at checkpoint 30 with 30.
		player_Postion = player_checkPoint + player_lapCountCheck;
		
		positionArray[0] = enemy1_checkPoint + enemy1_lapCountCheck;
		positionArray[1] = enemy2_checkPoint + enemy2_lapCountCheck;
		positionArray[2] = enemy3_checkPoint + enemy3_lapCountCheck;
		positionArray[3] = enemy4_checkPoint + enemy4_lapCountCheck;	
		positionArray[4] = enemy5_checkPoint + enemy5_lapCountCheck;	

		// Ascending sort puts the leading enemy at index 4, so posCheck5 is the score the player
		// must pass to be first.
		positionArray.sort();

		var posCheck5 = (int )positionArray[4];
		var posCheck4 = (int )positionArray[3];
		var posCheck3 = (int )positionArray[2];		
		var posCheck2 = (int )positionArray[1];
		var posCheck1 = (int )positionArray[0];

		// The place is one plus the number of enemy scores above the player's: with sorted enemies
		// 10, 20, 30, 40, 1205 and a player on 35, the 40 and 1205 are above, giving 3/6.
		if (player_Postion >= posCheck5)
			positionText = "1/6";
		if ((player_Postion < posCheck5) && (player_Postion >= posCheck4))
			positionText = "2/6";
		if ((player_Postion < posCheck4) && (player_Postion >= posCheck3))
			positionText = "3/6";
		if ((player_Postion < posCheck3) && (player_Postion >= posCheck2))
			positionText = "4/6";
		if ((player_Postion < posCheck2) && (player_Postion >= posCheck1))
			positionText = "5/6";
		if (player_Postion < posCheck1)
			positionText = "6/6";
	}
	
	public virtual void wrongWayIndication (){
		
		// Reads player_checkPoint as 1-based into the sorted checkpoints; both forward vectors are
		// unit length, so a dot below 0.1 means the car points more than about 84 degrees away
		// from that checkpoint's direction.
		if (player_checkPoint > 0 && Vector3.Dot(checkPointsArray[player_checkPoint-1].transform.forward,playerCarArray[PlayerPrefs.GetInt("SelectedPlayerCar")-1].transform.forward) < 0.1f)
			wrongWayText = "Wrong Way";
		else
			wrongWayText = string.Empty;
	}

	public virtual void OnGUI(){
		
		// Dividing by the 1024x768 layout size fits the fixed rectangles to any screen: at
		// 2048x1536 the scale is 2, so the warning at (380,160) lands at (760,320).
		scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight; // calculate vert scale
		scale.z = 1;
		
		Matrix4x4 svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);
		
		GUI.skin = skin;
		// These sizes are written into the assigned skin object itself, so anything else drawing
		// with the same skin gets them too.
		GUI.skin.button.fontSize = 30;
		GUI.skin.label.fontSize = 40;

		// The warning is drawn whether or not the game is paused, unlike the position and lap
		// labels.
		GUI.Label(new Rect(380,160,300,50), wrongWayText,randomTextStyle); 	


		if (!PauseController_Script.paused){
			GUI.Label(new Rect(10,102,100,50), positionText,randomTextStyle); 
			GUI.Label(new Rect(930,180,100,50), lapText ,randomTextStyle); 			
		}

		// restore matrix before returning
		GUI.matrix = svMat; // restore matrix

	}
}
