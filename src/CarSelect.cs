/*
 * Runs a three-car selection screen. Awake loads coins, the last chosen car and each car's upgrade
 * levels and unlock flags from PlayerPrefs, fills the three car records, and sizes and places
 * every GUI element from the screen height. Update picks the car from the camera's x position,
 * refreshes labels and buttons, and handles taps. The shared state is camPos: the arrow buttons
 * step it by 10, and the next frame reads it to choose selectedCar. Selecting or buying writes
 * values to PlayerPrefs before loading another scene.
 */
using System;
using UnityEngine;

[Serializable]
public class CarSelect : MonoBehaviour
{
    /// <summary>
    /// Holds one car's stats; each "Slots" field is the cap and each "Lvl" field is the current
    /// level, shown as level/slots, while unlocked is 1 when owned and 0 when not.
    /// </summary>
    [Serializable]
    public class AllCars
    {
        public int empSlots;
        public int missleDet;
        public int mineSlots;
        public int nitroSlots;
        public int rocketSlots;
        public int thisCar;
        public int topSpeedLvl;
        public int topSpeedSlots;
        public int torqueLvl;
        public int torqueSlots;
        public int unlocked;
        public int buyValue;

        public AllCars(int car, int unl, int buyV, int torS, int torL, int topSS, int topSL, int nitS, int rocS, int minS, int emsS, int missD)
        {
            thisCar = car;
            unlocked = unl;
            buyValue = buyV;
            torqueSlots = torS;
            torqueLvl = torL;
            topSpeedSlots = topSS;
            topSpeedLvl = topSL;
            nitroSlots = nitS;
            rocketSlots = rocS;
            mineSlots = minS;
            empSlots = emsS;
            missleDet = missD;
        }
    }

    public Vector3 camPos;
    public GUITexture leftButton;
    public GUITexture rightButton;
    public GUITexture selectButton;
    public GUITexture buyButton;
    public GUITexture backButton;
    public GUITexture locked;
    public GUIText currCoinsGUI;
    public GUIText accGUI;
    public GUIText topGUI;
    public GUIText dataGUI;
    public GUIText priceGUI;
    public GUIText noCoinsGUI;
    public float screenHeight;
    public float screenWidth;
    public int currentCoins;
    /// <summary>
    /// Points to one of the three car records, not a copy, so it always matches the record that
    /// Update chose from camPos.x.
    /// </summary>
    public CarSelect.AllCars selectedCar;
    public CarSelect.AllCars buggy;
    public CarSelect.AllCars oldPickup;
    public CarSelect.AllCars demolition;
    public float fontSize;
    public int preSelectedCar;
    public GameObject clickSound;

    public virtual void Awake()
    {
        screenHeight = Screen.height;
        screenWidth = Screen.width;
        // Every size and offset below is a multiple of this, so the layout scales with screen
        // height; on a 1080-pixel-high screen it is 54, making the arrow buttons 324-pixel
        // squares.
        fontSize = screenHeight / 20;
        noCoinsGUI.enabled = false;
        clickSound = (GameObject)Resources.Load("buttonSound");
        currCoinsGUI.fontSize = (int)fontSize;
        accGUI.fontSize = (int)fontSize;
        dataGUI.fontSize = (int)(fontSize * 0.6f);
        topGUI.fontSize = (int)fontSize;
        priceGUI.fontSize = (int)fontSize;
        noCoinsGUI.fontSize = (int)fontSize;
        currentCoins = PlayerPrefs.GetInt("Coins");
        preSelectedCar = PlayerPrefs.GetInt("Car");
        // Car values 0 and 1 both map to the buggy at x = 0; any other value leaves camPos at its
        // serialized value.
        if (preSelectedCar == 1 || preSelectedCar == 0)
            camPos = new Vector3(0, 3, -8);
        else if (preSelectedCar == 2)
            camPos = new Vector3(10, 3, -8);
        else if (preSelectedCar == 3)
            camPos = new Vector3(20, 3, -8);
        // The buggy is always unlocked; its slot counts are fixed here and its levels come from
        // PlayerPrefs, where a missing key reads as 0.
        buggy.thisCar = 1;
        buggy.unlocked = 1;
        buggy.buyValue = 15000;
        buggy.torqueSlots = 3;
        buggy.torqueLvl = PlayerPrefs.GetInt("Car1torL");
        buggy.topSpeedSlots = 3;
        buggy.topSpeedLvl = PlayerPrefs.GetInt("Car1topSL");
        buggy.nitroSlots = 2;
        buggy.rocketSlots = 2;
        buggy.mineSlots = 2;
        buggy.empSlots = 0;
        buggy.missleDet = PlayerPrefs.GetInt("MissleDet1");
        oldPickup.thisCar = 2;
        // The unlock flag comes from PlayerPrefs, so with no stored key it reads 0 and the pickup
        // starts locked.
        oldPickup.unlocked = PlayerPrefs.GetInt("Car2unl");
        oldPickup.buyValue = 25000;
        oldPickup.torqueSlots = 4;
        oldPickup.torqueLvl = PlayerPrefs.GetInt("Car2torL");
        oldPickup.topSpeedSlots = 4;
        oldPickup.topSpeedLvl = PlayerPrefs.GetInt("Car2topSL");
        oldPickup.nitroSlots = 3;
        oldPickup.rocketSlots = 3;
        oldPickup.mineSlots = 2;
        oldPickup.empSlots = 1;
        oldPickup.missleDet = PlayerPrefs.GetInt("MissleDet2");
        demolition.thisCar = 3;
        demolition.unlocked = PlayerPrefs.GetInt("Car3unl");
        demolition.buyValue = 45000;
        demolition.torqueSlots = 5;
        demolition.torqueLvl = PlayerPrefs.GetInt("Car3torL");
        demolition.topSpeedSlots = 5;
        demolition.topSpeedLvl = PlayerPrefs.GetInt("Car3topSL");
        demolition.nitroSlots = 4;
        demolition.rocketSlots = 4;
        demolition.mineSlots = 3;
        demolition.empSlots = 1;
        demolition.missleDet = PlayerPrefs.GetInt("MissleDet3");
        dataGUI.pixelOffset = new Vector2(screenWidth * 0.25f, screenHeight * 0.25f);
        accGUI.pixelOffset = new Vector2(20, screenHeight - fontSize * 3);
        topGUI.pixelOffset = new Vector2(screenWidth - 20, screenHeight - fontSize * 3);
        priceGUI.pixelOffset = new Vector2(screenWidth / 2, screenHeight - fontSize * 4);
        // This centers the lock overlay: a square 6 × fontSize wide, shifted left and down by half
        // its size.
        locked.pixelInset = new Rect(screenWidth / 2 - fontSize * 3, screenHeight / 2 - fontSize * 3, fontSize * 6, fontSize * 6);
        noCoinsGUI.pixelOffset = new Vector2(screenWidth * 0.5f, screenHeight * 0.5f);
        currCoinsGUI.pixelOffset = new Vector2(screenWidth / 2, screenHeight - fontSize * 3);
        leftButton.pixelInset = new Rect(fontSize, screenHeight / 2 - fontSize * 3, fontSize * 6, fontSize * 6);
        // The left edge at width − 7 × fontSize leaves a margin of one fontSize on the right,
        // matching the left button's margin.
        rightButton.pixelInset = new Rect(screenWidth - fontSize * 7, screenHeight / 2 - fontSize * 3, fontSize * 6, fontSize * 6);
        buyButton.pixelInset = new Rect(screenWidth - fontSize * 7, fontSize * 4, fontSize * 6, fontSize * 3);
        backButton.pixelInset = new Rect(fontSize, fontSize, fontSize * 6, fontSize * 2.5f);
        selectButton.pixelInset = new Rect(screenWidth - fontSize * 7, fontSize, fontSize * 6, fontSize * 3);
        backButton.color = Color.white;
        selectButton.color = Color.white;
        buyButton.color = Color.white;
    }

    public virtual void Start()
    {

    }

    /// <summary>
    /// Shows the not-enough-coins message for two seconds, then hides it.
    /// </summary>
    public virtual System.Collections.IEnumerator NoCoins()
    {
        noCoinsGUI.enabled = true;
        yield return new WaitForSeconds(2f);
        noCoinsGUI.enabled = false;
        yield break;
    }

    public virtual void Update()
    {
        // Exact float comparison works because camPos.x only starts at 0, 10 or 20 and only
        // changes in whole steps of 10.
        if (camPos.x == 0)
        {
            selectedCar = buggy;
            // The slot counts in this text are literals and are not read from nitroSlots or
            // rocketSlots.
            dataGUI.text = "NITRO SLOTS = 2" + "\n" + "ROCKET SLOTS = 2";
            accGUI.text = "ACCELERATION" + "\n" + buggy.torqueLvl + "/" + buggy.torqueSlots;
            topGUI.text = "TOP SPEED" + "\n" + buggy.topSpeedLvl + "/" + buggy.topSpeedSlots;
            if (buggy.unlocked == 0)
                priceGUI.text = "PRICE: " + buggy.buyValue;
            else
                priceGUI.text = "OWNED";
        }
        if (camPos.x == 10)
        {
            selectedCar = oldPickup;
            dataGUI.text = "NITRO SLOTS = 3" + "\n" + "ROCKET SLOTS = 3";
            accGUI.text = "ACCELERATION" + "\n" + oldPickup.torqueLvl + "/" + oldPickup.torqueSlots;
            topGUI.text = "TOP SPEED" + "\n" + oldPickup.topSpeedLvl + "/" + oldPickup.topSpeedSlots;
            if (oldPickup.unlocked == 0)
                priceGUI.text = "PRICE: " + oldPickup.buyValue;
            else
                priceGUI.text = "OWNED";
        }
        if (camPos.x == 20)
        {
            selectedCar = demolition;
            dataGUI.text = "NITRO SLOTS = 4" + "\n" + "ROCKET SLOTS = 4";
            accGUI.text = "ACCELERATION" + "\n" + demolition.torqueLvl + "/" + demolition.torqueSlots;
            topGUI.text = "TOP SPEED" + "\n" + demolition.topSpeedLvl + "/" + demolition.topSpeedSlots;
            if (demolition.unlocked == 0)
                priceGUI.text = "PRICE: " + demolition.buyValue;
            else
                priceGUI.text = "OWNED";
        }
        // For a locked car, this shows the lock overlay and the buy button and hides select; for
        // an owned car, the reverse.
        if (selectedCar.unlocked == 1)
        {
            locked.enabled = false;
            buyButton.enabled = false;
            selectButton.enabled = true;
        }
        else
        {
            locked.enabled = true;
            buyButton.enabled = true;
            selectButton.enabled = false;
        }
        currCoinsGUI.text = "YOUR COINS : " + currentCoins;
        // The camera follows camPos every frame, so a tap that changes camPos moves the camera and
        // the shown car on the next Update.
        Camera.main.transform.position = camPos;
        // Only touches in their Began phase count, and the else-if chain lets each touch trigger
        // at most one button.
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                if (leftButton.HitTest(touch.position))
                {
                    Instantiate(clickSound, Vector3.zero, Quaternion.identity);
                    // Together with the check on the right button, this keeps camPos.x in the
                    // range 0 to 20, so the arrows cannot move past the first or last car.
                    if (camPos.x != 0)
                        camPos.x = camPos.x - 10;
                }
                else if (rightButton.HitTest(touch.position))
                {
                    Instantiate(clickSound, Vector3.zero, Quaternion.identity);
                    if (camPos.x < 20)
                        camPos.x = camPos.x + 10;
                }
                else if (selectButton.HitTest(touch.position))
                {
                    Instantiate(clickSound, Vector3.zero, Quaternion.identity);
                    // Only an owned car can be selected; the coin count and the car's id are saved
                    // before the upgrade scene loads.
                    if (selectedCar.unlocked == 1)
                    {
                        // The grey tint is the only pressed feedback before the scene changes.
                        selectButton.color = Color.grey;
                        PlayerPrefs.SetInt("Coins", currentCoins);
                        PlayerPrefs.SetInt("Car", selectedCar.thisCar);
                        Application.LoadLevel("CarUpgrade");
                    }
                }
                else if (buyButton.HitTest(touch.position))
                {
                    Instantiate(clickSound, Vector3.zero, Quaternion.identity);
                    if (selectedCar.unlocked == 0)
                    {
                        // The coins are not deducted here: the car's id and price go to
                        // PlayerPrefs for the BuyCar scene, and a car that costs too much starts
                        // the two-second NoCoins message instead.
                        if (currentCoins >= selectedCar.buyValue)
                        {
                            buyButton.color = Color.grey;
                            PlayerPrefs.SetInt("Coins", currentCoins);
                            PlayerPrefs.SetInt("SelectedCar", selectedCar.thisCar);
                            PlayerPrefs.SetInt("CarValue", selectedCar.buyValue);
                            Application.LoadLevel("BuyCar");
                        }
                        else if (currentCoins < selectedCar.buyValue)
                            StartCoroutine(NoCoins());
                    }
                }
                else if (backButton.HitTest(touch.position))
                {
                    Instantiate(clickSound, Vector3.zero, Quaternion.identity);
                    // The button is tinted grey as feedback, then the main menu loads.
                    backButton.color = Color.grey;
                    Application.LoadLevel("MainMenu");
                }
                else
                    continue;
            }
        }
    }

    public virtual void Main()
    {

    }
}
