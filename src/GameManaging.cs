using UnityEngine;
using System.Collections;

public class GameManaging : MonoBehaviour {
	
	public GUIText		timerDisplay;												// CountDown Timer at the Line
	
	public 		float 	timeDelay;													// Takes The Value Of GUIText and Counts Down
	public	 	bool 	start;
	
	public 	int			selectedCar;												// getInt i.e, Get Int From Device the Player Has Selected Previously in Menus
	public	GameObject	player;														// Object of Gameobject Type
	
	public	string		carString;													// CarString is Used To Select Obects Load the Car To the Object Made above
	
	public	GUITexture	settingButton;												//  Settings 
	
	public  int			screenHeight;
	public	int			screenWidth;
	public  float		fontSize;
	
	
	/// <summary>
	/// Defaults only; Inspector values replace them on serialized fields.
	/// </summary>
	public 		GameManaging()
	{
		timeDelay	= 3;
		start	=	true;
	}
	
	void	Awake ()
	{
		// Near-zero scale freezes the race during the start delay.
		Time.timeScale	=	0.000001f;												//  0.000001 For Mobile, 0 Is Used @Standalone
		
		timerDisplay.guiText.enabled = false;										//  The 3-2-1-Go Timer is Off When the Game Starts
		
		screenHeight		= Screen.height;
		screenWidth	= Screen.width;
		// Integer division: a height of 490 gives 24, not 24.5.
		fontSize	= screenHeight/20;												//  DynameicFontSize 20
		
		settingButton = GameObject.Find("GUIsettings").guiTexture;					//  Get the Values from Settings Button Object
		
		Screen.sleepTimeout =-1;													//  Screen Never Sleeps
		
		((InGamePause)gameObject.GetComponent(typeof(InGamePause))).enabled = false;
		
		selectedCar = PlayerPrefs.GetInt("Car");									//  Recieve from playerPrefs Which Car has
		
		if(selectedCar==0){															//  Default Car is Set to Car1
			
			selectedCar=1;
			
		}
		
		carString	= "Car" +selectedCar;											// String to prefix onto Clone
			
		// Needs a prefab named "Car"+n under a Resources folder. Load returns null otherwise.
		player	=	(GameObject)Resources.Load( carString );						//  The prefab is Loaded from Resources
	
		// This must run in Awake so Checkpoints.Start can find "CarN(Clone)".
		GameObject extendPlayer	 = (GameObject) Instantiate(player, transform.position, transform.rotation);		// Instantiate The Clone
		
		
		// WaitForSeconds counts scaled time. Waiting 1×0.000001 scaled seconds at scale 0.000001
		// takes about 1 real second.
		StartCoroutine (MyCourutine());												// Coroutine For the Whole Game To Pause for a Time  defined inwaitForSeconds
		
	}
	
	
	
	void	Start ()																	//  3-2-1-Go
	{
		
		timerDisplay.pixelOffset	=	new Vector2(Screen.width/2,Screen.height*0.5f);
		
		// This is a square button 2.5×fontSize wide near the top-right. With height 480, fontSize
		// is 24, so the button is 60 px.
		settingButton.pixelInset	=	new Rect(screenWidth-fontSize*3.3f	,	screenHeight-fontSize*5.5f	,	fontSize*2.5f	,	fontSize*2.5f);
		
	}
	
	void	Update ()																	//  Clicking The Setting Button  
	{	
		foreach (Touch iTouch in Input.touches)
		{
			if (iTouch.phase == TouchPhase.Began	&& 		settingButton.HitTest(iTouch.position	))
			{	
				// Scale 0 stops scaled time and physics while the pause menu is open.
				Time.timeScale = 0;
				
				((InGamePause)gameObject.GetComponent(typeof(InGamePause))).enabled = true;
			}
		}
		
		
		if (Input.GetKeyDown(	KeyCode.P) || Input.GetKeyDown(	KeyCode.Escape	))
		{
			Time.timeScale = 0;
			
			((InGamePause)gameObject.GetComponent(typeof(InGamePause))).enabled = true;
		}
	}
	
	
	public virtual IEnumerator MyCourutine ()
	{
		yield return new WaitForSeconds(1*Time.timeScale);
		Time.timeScale = 1;										//  Coroutine Enables The Game for a Small Amount of Time
	}
	
}
