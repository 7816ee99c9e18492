/*
 * Tracks race standing and item counts for the HUD, and ends the race. Start loads the nitro,
 * rocket and coin counts from PlayerPrefs into the static inventoryArray, which pickups and the
 * pause menu read and change. Update ranks the player against two AI cars using their static
 * progress counters and writes position, lap and coins into two GUIText objects. Once
 * CarControl.currentLap reaches 3 while time runs at scale 1, it saves everything and loads
 * TrackEnd.
 */
using UnityEngine;

[System.Serializable]
public class Inventory : MonoBehaviour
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
	public static int[] inventoryArray = new int[3];
	
	public float fontSize;
	
	public int currentTrack;
	
	public Inventory()
	{
	}
	
	public virtual void  Start()
	{
		// Screen.height/20 is an int division, so 1070 px gives 53 and not 53.5.
		fontSize = Screen.height/20;
		lapPos = GameObject.Find("lapCheckpoint");
		
		inventoryText = GameObject.Find("inventoryText");
		inventoryArray[0] = PlayerPrefs.GetInt("Nitro");
		inventoryArray[1] = PlayerPrefs.GetInt("Rocket");
		inventoryArray[2] = PlayerPrefs.GetInt("Coins");
	
		positions = new float[]{playerPos, enemy1Pos, enemy2Pos};
	
		lapPos.guiText.fontSize = (int) fontSize;
		inventoryText.guiText.fontSize = (int) (fontSize*1.5f);
		
		currentTrack = PlayerPrefs.GetInt("SelectedTrack");
	}
	
	public virtual void  Update()
	{
		playerPos = CarControl.positionCounter;
	
		enemy1Pos = AIScript1.positionCounter;
		enemy2Pos = AIScript2.positionCounter;
	
		// A higher counter means further ahead. A tie counts as ahead.
		if (playerPos >= enemy1Pos && playerPos >= enemy2Pos)
			currentPos = 1;
		else if (playerPos >= enemy1Pos && playerPos < enemy2Pos)
			currentPos = 2;
		else if (playerPos < enemy1Pos && playerPos >= enemy2Pos)
			currentPos = 2;
		else if (playerPos < enemy1Pos && playerPos < enemy2Pos)
			currentPos = 3;
	
		if(currentTrack != 2)
		{
			// The lap text shows a total of 2, while the finish check below fires at currentLap 3,
			// one past that total.
			lapPos.guiText.text = "Position: " + currentPos + " Lap: " + CarControl.currentLap + "/2";
			
			inventoryText.guiText.text = "Coins: " + "\n" +inventoryArray[2];
			
			// The check only fires while Time.timeScale is exactly 1. The counts are written
			// before LoadLevel so that TrackEnd can read them from PlayerPrefs.
			if (CarControl.currentLap == 3 && Time.timeScale == 1)
			{
				PlayerPrefs.SetInt("Coins", inventoryArray[2]);
				PlayerPrefs.SetInt("Position", currentPos);
				PlayerPrefs.SetInt("Nitro", inventoryArray[0]);
				PlayerPrefs.SetInt("Rocket", inventoryArray[1]);
				Application.LoadLevel("TrackEnd");
			}
		}
		else
		{
			lapPos.guiText.text = "Position: " + currentPos + " Lap: " + CarControl.currentLap + "/2";
			inventoryText.guiText.text = "Coins: " + "\n" +inventoryArray[2];
			
			if (CarControl.currentLap == 3 && Time.timeScale == 1)
			{
				PlayerPrefs.SetInt("Coins", inventoryArray[2]);
				PlayerPrefs.SetInt("Position", currentPos);
				PlayerPrefs.SetInt("Nitro", inventoryArray[0]);
				PlayerPrefs.SetInt("Rocket", inventoryArray[1]);
				Application.LoadLevel("TrackEnd");
			}
		}	
	}
}
