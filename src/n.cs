/*
 * Runs the same race ranking and finish logic as Inventory, but its HUD lists nitro, rockets and
 * coins together. Its static inventoryArray is initialised to Inventory's array, so both names
 * refer to one array. Start reloads the three counts from PlayerPrefs and sizes both texts at one
 * twentieth of the screen height. Update ranks the player against two AI counters and refreshes
 * the text. At lap 3 with Time.timeScale at 1, it saves the counts and position and loads
 * TrackEnd.
 */
using UnityEngine;
 
[System.Serializable]
public class n : MonoBehaviour
{
	public GameObject lapPos;
	
	public float playerPos;
	public float enemy1Pos;
	public float enemy2Pos;
	[System.NonSerialized]
	public static int currentPos;
	
	public GameObject inventoryText;
	public UnityScript.Lang.Array positions;
	
	[System.NonSerialized]
	public static int[] inventoryArray = Inventory.inventoryArray;
	public float fontSize;
	
	
	public n()
	{
	}
	
	public virtual void  Start()
	{
		// This is an int division, so 1070 px gives 53.
		fontSize = Screen.height/20;
		lapPos = GameObject.Find("lapCheckpoint");
		
		inventoryText = GameObject.Find("inventoryText");
		inventoryArray[0] = PlayerPrefs.GetInt("Nitro");
		inventoryArray[1] = PlayerPrefs.GetInt("Rocket");
		inventoryArray[2] = PlayerPrefs.GetInt("Coins");
	
		positions = new float[]{playerPos, enemy1Pos, enemy2Pos};
	
		lapPos.guiText.fontSize = (int) fontSize;
		inventoryText.guiText.fontSize = (int) fontSize;
	}
	
	public virtual void  Update()
	{
		playerPos = CarControl.positionCounter;
	
		enemy1Pos = AIScript1.positionCounter;
		enemy2Pos = AIScript2.positionCounter;
	
	
		// For example, a player at 10, enemy1 at 12 and enemy2 at 8 fails the first two tests and
		// meets the third, giving position 2.
		if (playerPos >= enemy1Pos && playerPos >= enemy2Pos)
			currentPos = 1;
		else if (playerPos >= enemy1Pos && playerPos < enemy2Pos)
			currentPos = 2;
		else if (playerPos < enemy1Pos && playerPos >= enemy2Pos)
			currentPos = 2;
		else if (playerPos < enemy1Pos && playerPos < enemy2Pos)
			currentPos = 3;
	
		lapPos.guiText.text = "Position: " + currentPos + " Lap: " + CarControl.currentLap + "/2";
		inventoryText.guiText.text = "Nitro: " + inventoryArray[0] + "\n" + "Rockets: " + inventoryArray[1] + "\n"  + "Coins: " + inventoryArray[2];
	
		// The finish only fires while Time.timeScale is exactly 1. The counts are saved before
		// TrackEnd loads so that it can read them.
		if (CarControl.currentLap == 3 && Time.timeScale == 1)
		{
			// Inventory's array and this class's are the same array.
			PlayerPrefs.SetInt("Coins", Inventory.inventoryArray[2]);
			PlayerPrefs.SetInt("Position", currentPos);
			PlayerPrefs.SetInt("Nitro", inventoryArray[0]);
			PlayerPrefs.SetInt("Rocket", inventoryArray[1]);
			Application.LoadLevel("TrackEnd");
		}
	}
}
