/*
 * Runs the track-selection screen. The camera slides along x in steps of 30, one track per step (0
 * is track 1, 90 is track 4), and each frame the camera x decides which track is shown, whether it
 * is owned, and its price and reward. Touches move the camera, start an owned track, open the
 * purchase scene when enough coins are held, or go back. Unlock flags, coins and the selected
 * track come from PlayerPrefs and are written back there.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TrackSelect : MonoBehaviour {

	public Vector3 camPos;
	public GUITexture leftButton;
	public GUITexture rightButton;
	public GUITexture selectButton;
	public GUITexture buyButton;
	public GUITexture backButton;
	public GUITexture locked;
	public GUIText currCoinsGUI;
	public GUIText priceGUI;
	public GUIText trackPrize;
	public GUIText dataGUI;		
	public float screenHeight;
	public float screenWidth;
	public int currentCoins;
	public int currentTrack;
	public int currTrLock;
	public int currTrPrice;
	public int xpos;
	public GUIText noCoinsGUI;
	public int track1unl=1;
	public float fontSize;
	public int track2unl;
	public int track2price=15000;		
	public int track3unl;
	public int track3price=20000;		
	public int track4unl;
	public int track4price=25000;		
	public GameObject clickSound;
	
	
	
	public virtual void Awake () {

		screenHeight=Screen.height;
		screenWidth=Screen.width;
		// All button and text sizes derive from this; on a 720-pixel-high screen fontSize is 36,
		// so the side arrows are 216 pixels square.
		fontSize=screenHeight/20;
		track2price=15000;		
		track3price=20000;		
		track4price=25000;		
		priceGUI.fontSize=(int)(fontSize*1.2f);
		noCoinsGUI.fontSize=(int)fontSize;
		currCoinsGUI.fontSize=(int)(fontSize*1.5f);
		trackPrize.fontSize=(int)(fontSize*1f);
		dataGUI.fontSize=(int)fontSize;
		noCoinsGUI.enabled=false;
		clickSound = (GameObject)Resources.Load("buttonSound");
		track2unl=PlayerPrefs.GetInt("Track2unl");
		track3unl=PlayerPrefs.GetInt("Track3unl");
		track4unl=PlayerPrefs.GetInt("Track4unl");		
		currentCoins=PlayerPrefs.GetInt("Coins");
		currentTrack=PlayerPrefs.GetInt("SelectedTrack");
		// A stored track outside 2 to 4, including the default 0, leaves xpos at 0, so the camera
		// starts on track 1.
		if(currentTrack==2){xpos=30;}
		else if(currentTrack==3){xpos=60;}
		else if(currentTrack==4){xpos=90;}
		camPos=new Vector3(0+xpos,0,-15);
		dataGUI.pixelOffset=new Vector2(screenWidth*0.5f,screenHeight*0.25f);		
		noCoinsGUI.pixelOffset=new Vector2(screenWidth*0.5f,screenHeight*0.5f);
		priceGUI.pixelOffset=new Vector2(screenWidth*0.5f,screenHeight*0.85f);
		trackPrize.pixelOffset=new Vector2(screenWidth/2,screenHeight-(fontSize*2));
		locked.pixelInset=new Rect((screenWidth/2)-fontSize*3,(screenHeight/2)-fontSize*3,fontSize*6,fontSize*6);
		currCoinsGUI.pixelOffset=new Vector2(screenWidth/2,screenHeight-(fontSize/2));
		leftButton.pixelInset=new Rect(fontSize/2,(screenHeight/2)-fontSize*3,fontSize*6,fontSize*6);
		rightButton.pixelInset=new Rect(screenWidth-fontSize*6.5f,(screenHeight/2)-fontSize*3,fontSize*6,fontSize*6);
		buyButton.pixelInset=new Rect(screenWidth-fontSize*6.5f,fontSize*4,fontSize*6,fontSize*3);
		backButton.pixelInset=new Rect(fontSize/2,fontSize/2,fontSize*6,fontSize*3);
		selectButton.pixelInset=new Rect(screenWidth-fontSize*6.5f,fontSize/2,fontSize*6,fontSize*3);
		backButton.color=Color.white;
		selectButton.color=Color.white;
		buyButton.color=Color.white;
	}
	/// <summary>
	/// Shows the not-enough-coins message for two seconds, run as a coroutine so Update keeps
	/// running meanwhile.
	/// </summary>
	public IEnumerator NoCoins(){
		noCoinsGUI.enabled=true;
		yield  return new WaitForSeconds(2);
		noCoinsGUI.enabled=false;
	}
	public virtual void Update () {
	// The track comes from the camera x. These float comparisons hold because x starts at a
	// multiple of 30 and only moves in exact steps of 30.
	if(camPos.x==0){dataGUI.text="NUMBER OF LAPS: 2";
	currentTrack=1;priceGUI.text="OWNED";}
	if(camPos.x==30){dataGUI.text="NUMBER OF LAPS: 2";
	currentTrack=2;if(track2unl==0){priceGUI.text="PRICE: "+track2price;}
	else{priceGUI.text="OWNED";}}
	if(camPos.x==60){dataGUI.text="NUMBER OF LAPS: 2";
	currentTrack=3;if(track3unl==0){priceGUI.text="PRICE: "+track3price;}
	else{priceGUI.text="OWNED";}}
	if(camPos.x==90){dataGUI.text="NUMBER OF LAPS: 2";
	currentTrack=4;if(track4unl==0){priceGUI.text="PRICE: "+track4price;}
	else{priceGUI.text="OWNED";}}
	
	// This matches the first-place payout in TrackEnd: track 3 gives (15000+15000)/2 = 15000
	// coins.
	trackPrize.text="REWARD:  "+(((float)currentTrack*5000)+15000)/2+" coins";
	
	// currTrLock is 1 when the shown track is playable; track 1 is always unlocked, and the others
	// follow their stored flags.
	if(currentTrack==1){currTrLock=1;}
	else if(currentTrack==2){currTrLock=track2unl;}
		else if(currentTrack==3){currTrLock=track3unl;}
			else if(currentTrack==4){currTrLock=track4unl;}
	
	if(currentTrack==1){currTrPrice=0;}		
	else if(currentTrack==2){currTrPrice=track2price;}
		else if(currentTrack==3){currTrPrice=track3price;}
			else if(currentTrack==4){currTrPrice=track4price;}
	
	
	
	// A locked track shows the lock overlay and Buy in place of Select.
	if(currTrLock==1){locked.enabled=false;
					buyButton.enabled=false;
					selectButton.enabled=true;}
	else{locked.enabled=true;
		buyButton.enabled=true;
		selectButton.enabled=false;}
	
	currCoinsGUI.text="YOUR COINS : "+currentCoins;
	Camera.main.transform.position=camPos;
	
	foreach(var myTouch in Input.touches){
		if(myTouch.phase==TouchPhase.Began){
        if(leftButton.HitTest(myTouch.position))
        {
			Instantiate(clickSound, Vector3.zero, Quaternion.identity);
			// Left stops at x = 0 and right at x = 90, which keeps the camera on one of the four
			// track positions.
			if(camPos.x!=0){camPos.x=camPos.x-30;}
        }
        else if(rightButton.HitTest(myTouch.position))
        {
			Instantiate(clickSound, Vector3.zero, Quaternion.identity);
			if(camPos.x<90){camPos.x=camPos.x+30;}

        }
        else if(selectButton.HitTest(myTouch.position))
        {
			Instantiate(clickSound, Vector3.zero, Quaternion.identity);
			// Select acts only on an unlocked track. It saves the coins and the selected track,
			// then loads the loading scene.
			if(currTrLock==1){
			selectButton.color=Color.grey;
        	PlayerPrefs.SetInt("Coins",currentCoins);
			PlayerPrefs.SetInt("SelectedTrack",currentTrack);
			Application.LoadLevel("loading");
			}
       	 }
        else if(buyButton.HitTest(myTouch.position))
        {
			Instantiate(clickSound, Vector3.zero, Quaternion.identity);
			if(currTrLock==0){
			buyButton.color=Color.grey;
			// No coins are spent here: with enough coins it saves the track and opens BuyTrack,
			// which deducts the price when the player confirms; otherwise the no-coins message
			// shows.
			if(currentCoins>=currTrPrice){
        	PlayerPrefs.SetInt("Coins",currentCoins);
			PlayerPrefs.SetInt("SelectedTrack",currentTrack);
			Application.LoadLevel("BuyTrack");}
			else if(currentCoins<currTrPrice){
				StartCoroutine(NoCoins());
				}
			
			}
        }
		else if(backButton.HitTest(myTouch.position))
        {
			backButton.color=Color.grey;
			Instantiate(clickSound, Vector3.zero, Quaternion.identity);
        	Application.LoadLevel("CarUpgrade");
        }
		}}
	
	}
}
