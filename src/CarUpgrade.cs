/*
 * Runs the upgrade shop for whichever car the player picked. Awake reads the coin balance and car
 * choice from PlayerPrefs, spawns that car's model and lays out the GUI in proportion to screen
 * height. Start loads the car's slot caps and saved upgrade levels. Update recalculates prices and
 * button labels every frame and launches the Buttons coroutine. Buttons reads touches, spends
 * coins, raises levels or equipped counts and writes each change straight back to PlayerPrefs. The
 * coin balance, levels and the rocket and nitro counts are shared between Update's labels and the
 * purchases in Buttons.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CarUpgrade : MonoBehaviour {
	public int selectedCar;
	public GameObject player;
	public string carString;
	public int currentCoins;

	//		GUI setup
	public float screenHeight;
	public float screenWidth;
	public float fontSize;
	public GameObject clickSound;
	public GUIText upgradeTitle;
	public GUIText buyTorqButtonTXT;
	public GUIText buySpeedButtonTXT;
	public GUIText buyNitroLvlButtonTXT;
	public GUIText equipTitle;
	public GUIText buyNitroButtonTXT;
	public GUIText buyRocketButtonTXT;
	public GUITexture buyNitroButton;
	public GUITexture buyRocketButton;
	public GUITexture buyACCButton;
	public GUITexture buyTOPButton;
	public GUITexture buyNitroLvlButton;
	public GUITexture backButton;
	public GUITexture nextButton;
	public GUIText currCoinsGUI;


	//		Car variables
	public int torqueSlots;
	public int torqueLvl;
	public int topSpeedSlots;
	public int topSpeedLvl;
	public int nitroSlots;
	public int rocketSlots;
	public int mineSlots;
	public int empSlots;
	public int nitroLvl;
	public int nitro;
	public int rocket;
	public int mine;
	public int emp;
	public int upgradeACCCost;
	public int upgradeTOPCost;
	public int upgradeNitroCost;
	public Transform car1;
	public Transform car2;
	public Transform car3;
	public string carName;
	
	
	
	
//		--------------		Awake	-----------------
	
	
	
	
	
	public virtual void Awake () {
	screenHeight = Screen.height;
	screenWidth = Screen.width;
	// Every size and position below is a multiple of this value, so the layout scales with screen
	// height; a 720-pixel-high screen gives 36.
	fontSize  = screenHeight/20;
	
	clickSound = (GameObject)Resources.Load("buttonSound"); //  calls for sound effect when clicked
	currentCoins = PlayerPrefs.GetInt("Coins");
	// A value of -1 is Unity's never-sleep setting, which keeps the screen on while the player
	// browses.
	Screen.sleepTimeout = -1;
	
	selectedCar = PlayerPrefs.GetInt("Car");  //  gets selected car
	// The stored equipped counts are zeroed on every visit, so the Rocket and Nitro keys only hold
	// what is bought during this visit.
	PlayerPrefs.SetInt("Rocket", 0); //	set all upgraded stats to 0
	PlayerPrefs.SetInt("Nitro", 0);
	
	
	
	
		//	Spawn selected car
	if (selectedCar == 1)	{	
		// If the stored car is not 1, 2 or 3, no model is spawned, carName stays unchanged and
		// Start leaves every slot cap at its current value.
		var tempCar1  = (Transform)Instantiate(car1, transform.position, transform.rotation);
		// Only the buggy is moved, 0.5 units down from the spawn point.
		tempCar1.position = tempCar1.position + new Vector3(0,-0.5f,0);
		carName = "BUGGY";
		}
	else if (selectedCar == 2)	{
		var	tempCar2 = (Transform)Instantiate(car2, transform.position, transform.rotation);
		carName = "OLD PICKUP";
		}
	else if (selectedCar == 3)	{
		var tempCar3 = (Transform)Instantiate(car3, transform.position, transform.rotation);
		carName = "DEMOLITION";
	}
// set GUI textures
	upgradeTitle.fontSize = (int)(fontSize*1.5f);
	buySpeedButtonTXT.fontSize = (int)fontSize;
	buyTorqButtonTXT.fontSize = (int)fontSize;
	buyNitroLvlButtonTXT.fontSize = (int)fontSize;
	equipTitle.fontSize = (int)(fontSize*1.5f);
	buyNitroButtonTXT.fontSize = (int)fontSize;
	buyRocketButtonTXT.fontSize = (int)fontSize;
	currCoinsGUI.fontSize = (int)(fontSize*1.5f);
	
	// Rows step down by fontSize+4 from the top: at fontSize 36, row 2 sits at 720-80=640 and row
	// 4 at 560.
	upgradeTitle.pixelOffset = new Vector2(20, screenHeight - (fontSize+4)*2);
	buySpeedButtonTXT.pixelOffset = new Vector2(10, screenHeight - (fontSize+4)*4);
	buyTorqButtonTXT.pixelOffset = new Vector2(10, screenHeight - (fontSize+4)*6);
	buyNitroLvlButtonTXT.pixelOffset = new Vector2(10, screenHeight - (fontSize+4)*8);
	
	// The acceleration button uses row 6, matching the torque label, and the top-speed button uses
	// row 4, matching the speed label.
	buyACCButton.pixelInset = new Rect(screenWidth/2.8f, screenHeight - (fontSize +4)*6, fontSize*2.2f, fontSize*2.2f);
	buyTOPButton.pixelInset = new Rect(screenWidth/2.8f, screenHeight - (fontSize+4)*4, fontSize*2.2f, fontSize*2.2f);
	buyNitroLvlButton.pixelInset = new Rect(screenWidth/2.8f, screenHeight - (fontSize+4)*8, fontSize*2.2f, fontSize*2.2f);
	
	backButton.pixelInset = new Rect(fontSize/2,fontSize/2, fontSize*4.4f, fontSize*2.2f);
	nextButton.pixelInset = new Rect(screenWidth - fontSize*5.4f, screenHeight/2, fontSize*4.4f, fontSize*2.2f);
	
	// The equip section is measured up from the bottom edge, while the upgrade section is measured
	// down from the top.
	equipTitle.pixelOffset = new Vector2 (screenWidth/3, (fontSize+4)*7);
	buyNitroButtonTXT.pixelOffset = new Vector2 (screenWidth/3, (fontSize+4)*4.6f);
	buyRocketButtonTXT.pixelOffset = new Vector2(screenWidth/3 + fontSize*10, (fontSize + 4)*4.6f);

	buyRocketButton.pixelInset = new Rect(screenWidth/3 + fontSize*15, (fontSize+4)*4, fontSize*3, fontSize*3);
	buyNitroButton.pixelInset = new Rect(screenWidth/3 + fontSize*4.5f, (fontSize+4)*4, fontSize*3, fontSize*3);

	// This places the coin counter 20 pixels in from the top-right corner.
	currCoinsGUI.pixelOffset = new Vector2(screenWidth-20, screenHeight - 20);
	backButton.color = Color.white;
	nextButton.color = Color.white;
	
		
	
}//--	End Awake()
	
	
	
	
	
//		--------------		Start	-----------------
	public virtual void Start () {
	//	Sets slots based on selected car (upgrade slots)
	if (selectedCar ==1)	{
		// Each car gets larger caps: car 1 allows 3 of each stat upgrade and 2 nitros and rockets,
		// car 2 allows 4 and 3, and car 3 allows 5 and 4. Saved levels come from per-car keys that
		// Buttons writes back to.
		torqueSlots = 3;
		torqueLvl = PlayerPrefs.GetInt("Car1torL");
		topSpeedSlots = 3;
		topSpeedLvl = PlayerPrefs.GetInt("Car1topSL");
		nitroSlots = 2;
		rocketSlots = 2;
		nitroLvl = PlayerPrefs.GetInt("Car1nitroL");
		}
	else if (selectedCar ==2)	{
		torqueSlots = 4;
		torqueLvl = PlayerPrefs.GetInt("Car2torL");
		topSpeedSlots = 4;
		topSpeedLvl = PlayerPrefs.GetInt("Car2topSL");
		nitroSlots = 3;
		rocketSlots = 3;
		nitroLvl = PlayerPrefs.GetInt("Car2nitroL");
		}
	else if (selectedCar ==3)	{
		torqueSlots = 5;
		torqueLvl = PlayerPrefs.GetInt("Car3torL");
		topSpeedSlots = 5;
		topSpeedLvl = PlayerPrefs.GetInt("Car3topSL");
		nitroSlots = 4;
		rocketSlots = 4;
		nitroLvl = PlayerPrefs.GetInt("Car3nitroL");
		}
		
	// carName is set in Awake, so this line depends on Awake having run first.
	upgradeTitle.text = "UPGRADE YOUR " + carName;
	equipTitle.text = "EQUIP FOR RACE (1000 coins/pcs)";
		

}//--	End Start()
	
	
	
	
	
//		--------------		Update	-----------------
	public virtual void Update () {
	// Calculated values for upgrades, since each model has different slots. 
	// Also has to be here because it changes when upgrades are done. 
		upgradeACCCost = (int)(selectedCar*0.5f * (torqueLvl+1) *5000);
		upgradeTOPCost = (int)(selectedCar*0.5f * (topSpeedLvl+1) *5500);
		upgradeNitroCost = (int)(selectedCar*0.5f * (nitroLvl+1) *6000);
		// Coins are shown from the in-memory field, so purchases appear on the next frame without
		// rereading PlayerPrefs.
		currCoinsGUI.text = "Current Coins: " + "\n" + currentCoins;
		
//		Builds button text based on slots
		if (topSpeedLvl < topSpeedSlots)
			buySpeedButtonTXT.text = "TOP SPEED" + "  " + topSpeedLvl + "/" + topSpeedSlots + "\n" + upgradeTOPCost + " coins";
		else if (topSpeedLvl >= topSpeedSlots)
			buySpeedButtonTXT.text = "TOP SPEED " + "\n" + "MAXED!";
		
		// The label shows a price while the level is below its cap and MAXED once the level
		// reaches it; the purchase check in Buttons uses the same comparison.
		if (torqueLvl < torqueSlots)
			buyTorqButtonTXT.text = "ACCELERATION" + "  " + torqueLvl + "/" + torqueSlots + "\n" + upgradeACCCost + " coins";
		else if (torqueLvl >= torqueSlots)
			buyTorqButtonTXT.text = "ACCELERATION" + "\n" + "MAXED!";


		// Nitro level is capped at 3 for every car, unlike the per-car slot caps.
		if (nitroLvl < 3)
			buyNitroLvlButtonTXT.text = "NITRO LEVEL" + "  " + nitroLvl + "/3" + "\n" + upgradeNitroCost + " coins";
		else if (nitroLvl >= 3)
			buyNitroLvlButtonTXT.text = "NITRO LEVEL " + "\n" + " MAXED!";
		
		buyNitroButtonTXT.text = "Nitro's" + "\n" + nitro + "/" + nitroSlots;
		buyRocketButtonTXT.text = "Rocket's" + "\n" +  rocket + "/" + rocketSlots;
		
		// A new coroutine starts every frame. A 0.7-second wait pauses only the rest of that
		// coroutine's touch loop; the next frame's coroutine still checks the buttons.
		StartCoroutine(Buttons());  //  calls separate coroutine to update touch inputs
}//--	End Update()
	
	
	
	
//		Separate coRoutine to keep Update() running smoothly
	
	public virtual IEnumerator Buttons () {
	// Every touch from this frame is tested against every button, so one touch can trigger more
	// than one branch if the hit areas overlap.
	foreach(Touch i in Input.touches)	{		//  supporting multi touch
		
		//  Buy Rocket
		if(i.phase == TouchPhase.Began && buyRocketButton.HitTest(i.position) && currentCoins >= 1000 && rocket < rocketSlots) {
				currentCoins -= 1000;
				rocket += 1;
				Instantiate(clickSound, Vector3.zero, Quaternion.identity);
				// Coins and the new count are saved right away, so a purchase is stored even if
				// the scene is left before the wait ends.
				PlayerPrefs.SetInt("Coins", currentCoins);
				PlayerPrefs.SetInt("Rocket", rocket);
				// Waiting after a purchase delays the remaining checks in this loop, so one
				// coroutine cannot make a second buy in the same instant.
				yield return new WaitForSeconds(0.7f);
			}
			
		//  Buy Nitro
		if(i.phase == TouchPhase.Began && buyNitroButton.HitTest(i.position) && currentCoins >= 1000 && nitro < nitroSlots) {
				currentCoins -= 1000;
				nitro += 1;
				Instantiate(clickSound, Vector3.zero, Quaternion.identity);
				PlayerPrefs.SetInt("Coins", currentCoins);
				PlayerPrefs.SetInt("Nitro", nitro);
				yield return new WaitForSeconds(0.7f);
			}
		
		//  Buy acceleration upgrade
		if (i.phase == TouchPhase.Began && buyACCButton.HitTest(i.position) && currentCoins >= upgradeACCCost && torqueLvl < torqueSlots)	{
				// The price comes from Update's last calculation and was checked just above, so
				// the balance cannot go negative here.
				currentCoins -= upgradeACCCost;
				torqueLvl += 1;
				Instantiate(clickSound, Vector3.zero, Quaternion.identity);
				PlayerPrefs.SetInt("Coins", currentCoins);
				// The key is chosen by car number and matches the names Start reads, so each car
				// keeps its own progress.
				if (selectedCar == 1)
					PlayerPrefs.SetInt("Car1torL", torqueLvl);
				else if (selectedCar == 2)
					PlayerPrefs.SetInt("Car2torL", torqueLvl);
				else if (selectedCar == 3)
					PlayerPrefs.SetInt("Car3torL", torqueLvl);
				yield return new WaitForSeconds(0.7f);
			}
		
		//  Buy topSpeed upgrade
		if (i.phase == TouchPhase.Began && buyTOPButton.HitTest(i.position) && currentCoins >= upgradeTOPCost && topSpeedLvl < topSpeedSlots) {
				currentCoins -= upgradeTOPCost;
				topSpeedLvl += 1;
				Instantiate(clickSound, Vector3.zero, Quaternion.identity);
				PlayerPrefs.SetInt("Coins", currentCoins);
				if (selectedCar == 1)
					PlayerPrefs.SetInt("Car1topSL", topSpeedLvl);
				else if (selectedCar == 2)
					PlayerPrefs.SetInt("Car2topSL", topSpeedLvl);
				else if (selectedCar == 3)
					PlayerPrefs.SetInt("Car3topSL", topSpeedLvl);
				yield return new WaitForSeconds(0.7f);
			}
		
		//  Buy Nitro level upgrade
		if(i.phase == TouchPhase.Began && buyNitroLvlButton.HitTest(i.position) && currentCoins >= upgradeNitroCost && nitroLvl < 3) {
				currentCoins -= upgradeNitroCost;
				nitroLvl += 1;
				Instantiate(clickSound, Vector3.zero, Quaternion.identity);
				PlayerPrefs.SetInt("Coins", currentCoins);
				if (selectedCar == 1)
					PlayerPrefs.SetInt("Car1nitroL", nitroLvl);
				else if (selectedCar == 2)
					PlayerPrefs.SetInt("Car2nitroL", nitroLvl);
				else if (selectedCar == 3)
					PlayerPrefs.SetInt("Car3nitroL", nitroLvl);
				yield return new WaitForSeconds(0.7f);
			}
		
		if(i.phase == TouchPhase.Began && backButton.HitTest(i.position)) {
				backButton.color = Color.grey;
				// Going back refunds every rocket and nitro bought on this visit at 1000 each; for
				// example, 2 rockets and 1 nitro add 3000. Stat upgrades are not refunded.
				currentCoins += rocket*1000 + nitro*1000;
				PlayerPrefs.SetInt("Coins", currentCoins);
				Instantiate(clickSound, Vector3.zero, Quaternion.identity);
				Application.LoadLevel("Lobby");
		}
		// Continuing keeps the purchases, so the saved Rocket and Nitro counts carry over into the
		// race.
		if(i.phase == TouchPhase.Began && nextButton.HitTest(i.position)) {
				nextButton.color = Color.grey;
				Instantiate(clickSound, Vector3.zero, Quaternion.identity);
				Application.LoadLevel("TrackSelect");
		}
	}
	}//	End of clickdetection
	
}//--	End Script
