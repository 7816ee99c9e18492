/*
 * Lays out a coin shop screen as a 2x2 grid of pack images scaled to the screen, with a BACK label
 * and a title showing the stored coin balance. Touches that begin on a pack are caught, and a
 * touch on BACK loads the Lobby scene.
 */
using UnityEngine;

[System.Serializable]
public class BuyCoins : MonoBehaviour
{
    public int currentCoins;
    public int currentCar;
    public GUITexture pack1, pack2, pack3, pack4;
    public GUIText back, title;
    public float textureW, textureH, screenWidth, screenHeight;

    public void Awake()
    {
	
		screenHeight = Screen.height;
		screenWidth = Screen.width;
		// Each pack takes half the screen minus 100 pixels on each axis. On 1000x600 that is
		// 400x200, leaving 50-pixel margins around the grid.
		textureW = screenWidth/2 - 100;
		textureH = screenHeight/2 - 100;
	
        currentCoins = PlayerPrefs.GetInt("Coins");
        
		back.pixelOffset = new Vector2(Screen.width * 0.5f, 20);
        
		// Insets are measured from the bottom-left corner, so pack1 and pack2 form the top row and
		// start at y = 350 on a 600-pixel screen.
		pack1.pixelInset = new Rect(50, screenHeight/2 + 50, textureW, textureH); 
		pack2.pixelInset = new Rect(screenWidth/2 + 50, screenHeight/2 + 50, textureW, textureH); 
		pack3.pixelInset = new Rect(50, 50, textureW, textureH); 
		pack4.pixelInset = new Rect(screenWidth/2 + 50, 50, textureW, textureH); 
		title.pixelOffset = new Vector2(Screen.width * 0.5f, Screen.height - 20);

    }

    // Use this for initialization
    public void Start()
    {
        back.text = "BACK";
        
		// The balance is read once in Awake, so the title does not change while this screen is
		// open.
		title.text = ("YOUR COINS: " + currentCoins);
    }

    // Update is called once per frame
    public void Update()
    {

        foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began && pack1.HitTest(touch.position))
                {
                    

                }
				if (touch.phase == TouchPhase.Began && pack2.HitTest(touch.position))
                {
                   

                }

				if (touch.phase == TouchPhase.Began && pack3.HitTest(touch.position))
                {
                   

                }
				if (touch.phase == TouchPhase.Began && pack4.HitTest(touch.position))
                {
                   

                }
				if (touch.phase == TouchPhase.Began && back.HitTest(touch.position))
                	Application.LoadLevel("Lobby");    
               
        }
    }// end of update
}
