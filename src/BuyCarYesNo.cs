/*
 * Runs the confirm-purchase screen for a car. Awake reads the coin balance, selected car number
 * and price from PlayerPrefs and places the three labels. Start spawns that car's model at the
 * spawn point and builds the prompt text. Update watches for new touches on YES or NO. YES saves
 * the reduced balance and the car's unlock flag, then loads the Lobby scene. NO loads the Lobby
 * scene without saving anything.
 */
using UnityEngine;

[System.Serializable]
public class BuyCarYesNo : MonoBehaviour
{
    public int currentCoins;
    public int currentCar;
    public GUIText yes, no, title;
    public int carValue;
    public string carName;
    public Transform spawnPoint;
    public Transform car1, car2, car3;
    public GameObject clickSound;
  
    public void Awake()
    {
		clickSound = (GameObject)Resources.Load("buttonSound");

        currentCoins = PlayerPrefs.GetInt("Coins");
        currentCar = PlayerPrefs.GetInt("SelectedCar");
        carValue = PlayerPrefs.GetInt("CarValue");
	
		// Screen.height / 2 is integer division. On a 1000x600 screen, NO sits at (650, 200) and
		// YES at (350, 200), mirrored about the centre.
		no.pixelOffset = new Vector2(Screen.width * 0.65f, Screen.height / 2 - 100);
		yes.pixelOffset = new Vector2(Screen.width * 0.35f, Screen.height / 2 - 100);
		title.pixelOffset = new Vector2(Screen.width * 0.5f, Screen.height - 100);

    }   
    // Use this for initialization
    public void Start()
    {
        // Only values 1 to 3 spawn a model. Any other value spawns nothing and leaves carName at
        // whatever the Inspector set.
        if (currentCar == 1)
        {
            Transform cloneCar1;
            cloneCar1 = (Transform)Instantiate(car1, spawnPoint.position, spawnPoint.rotation);
            // The buggy alone is dropped 0.6 units below the spawn point's height.
            cloneCar1.position = cloneCar1.position + new Vector3(0, -0.6f, 0);
            carName = "BUGGY";
        }
        else if (currentCar == 2)
        {
            Transform cloneCar2;
            cloneCar2 = (Transform)Instantiate(car2, spawnPoint.position, spawnPoint.rotation);
            carName = "OLD PICKUP";
        }
        else if (currentCar == 3)
        {
            Transform cloneCar3;
            cloneCar3 = (Transform)Instantiate(car3, spawnPoint.position, spawnPoint.rotation);
            carName = "DEMOLITION";

        }
        yes.text = "YES";
        no.text = "NO";
        // With the buggy priced at 300 and 500 coins, this shows "DO YOU WANT TO BUY THE", then
        // "BUGGY  FOR: 300", then "YOUR COINS: 500".
        title.text = ("DO YOU WANT TO BUY THE " + "\n" + carName + "  FOR: " + carValue + "\n" + "YOUR COINS: " + currentCoins);
    }

    // Update is called once per frame
    public void Update()
    {

        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began && yes.HitTest(touch.position))
            {
				Instantiate(clickSound, Vector3.zero, Quaternion.identity);
				
                // With 500 coins and a car value of 300, 200 is written back to the "Coins" key.
                currentCoins = currentCoins - carValue;

                PlayerPrefs.SetInt("Coins", currentCoins);

                // The unlock key is chosen by the same car number that picked the model in Start,
                // so the flag saved matches the car shown.
                if (currentCar == 1)
                    PlayerPrefs.SetInt("Car1unl", 1);
                else if (currentCar == 2)
                    PlayerPrefs.SetInt("Car2unl", 1);
                else if (currentCar == 3)
                    PlayerPrefs.SetInt("Car3unl", 1);

                Application.LoadLevel("Lobby");
            }
            // Both buttons are tested for every touch, so a touch that began inside both
            // rectangles would run both branches.
            if (touch.phase == TouchPhase.Began && no.HitTest(touch.position))
            {
				Instantiate(clickSound, Vector3.zero, Quaternion.identity);
                
				Application.LoadLevel("Lobby");
            }
        }
    }
}
