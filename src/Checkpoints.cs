using UnityEngine;

/// <summary>
/// Placed on each checkpoint trigger. Progress counters are static on the car scripts, so every
/// checkpoint instance shares them.
/// </summary>
public class Checkpoints : MonoBehaviour {
	
	public 	Vector3			pos;
	/// <summary>
	/// Static, so every checkpoint's Start reassigns the same four references.
	/// </summary>
	[System.NonSerialized]
	public	static	Transform		playerTransform;
	[System.NonSerialized]
	public static	Transform		enemy1Transform;
	[System.NonSerialized]
	public static	Transform		enemy2Transform;
	[System.NonSerialized]
	public	static	Transform		enemy3Transform;
	
	public int				selectedCar;
	public string			carString;
	
	
	void Start() 
	{
		
		// GetInt returns 0 when "Car" was never saved. That is why 0 falls back to Car1, matching
		// GameManaging.
		selectedCar =  PlayerPrefs.GetInt("Car");			// Selected Car is equal to the Char on PlayerPrefs Menu scene
		
		if(selectedCar==0){														//  Default the selectedCar is set to the Car1 if nothing is selected
			
			selectedCar=1;
			
		}
		
		// Instantiate appends "(Clone)", so car 2 is found as "Car2(Clone)". GameManaging creates
		// it in Awake, which runs before this Start.
		carString = "Car"+ selectedCar + "(Clone)";		// Car is a String Use to load the clone of the player car
		
		// Find returns null if the name is absent, and then .transform throws.
		playerTransform = GameObject.Find(carString).transform;			// It is used to get the bones for the slecetd Car like the position and the position of the car
		
		enemy1Transform = GameObject.Find("Enemy1").transform;
		
		enemy2Transform = GameObject.Find("Enemy2").transform;
		
		enemy3Transform = GameObject.Find("Enemy3").transform;
	}
	
	
	void 	Update () 
	{
		
	}
	
	
	void	OnTriggerEnter ( Collider other  ) 											// CheckPoint Collider
	{       
		if(other.gameObject.tag	== "PlayerColl"	) 									//  Player			
		{
			Debug.Log("me pass");													//  User Typed Message 
			
			// Only the checkpoint the car is expected to hit next counts; out-of-order hits are
			// ignored.
			if(this.transform	==	((CarControl)playerTransform.GetComponent(typeof(CarControl))).checkPointArray[CarControl.currentCheckpoint].transform)				// Current CheckPoint
			{
				
				// With 4 checkpoints the index goes 0→1→2→3 and then wraps to 0. The lap
				// increments only when leaving index 0, so the first pass of checkpoint 0 is lap
				// 1.
				if(CarControl.currentCheckpoint +1	<		((CarControl)playerTransform.GetComponent(typeof(CarControl))).checkPointArray.Length)
				{
					if(CarControl.currentCheckpoint==0)												//  When Finishline Pass Lap Increment
					CarControl.currentLap++;
					
					CarControl.currentCheckpoint++;						// Incremented CheckPoint  
				
				}
				else
				{
					CarControl.currentCheckpoint = 0;
				
				}
				
			
				// Only the player's next checkpoint is highlighted; rivals update counters
				// silently.
				visualAid();
				
			}
			
			
		}
		
		
		
		// Same rule as the player, using each rival's own static counters.
		if ( other.gameObject.tag	== "Enemy1")
		{
			Debug.Log("enemy pass");
			
			
			if(this.transform	==	((AIScript1)enemy1Transform.GetComponent(typeof(AIScript1))).checkPointArray[AIScript1.currentCheckpoint].transform)				// Current CheckPoint
			{
				
				if(AIScript1.currentCheckpoint +1	<		((AIScript1)enemy1Transform.GetComponent(typeof(AIScript1))).checkPointArray.Length)
				{
					if(AIScript1.currentCheckpoint==0)												//  When Finishline Pass Lap Increment
					AIScript1.currentLap++;
					
					AIScript1.currentCheckpoint++;						// Incremented CheckPoint  
					
				}
				else
				{
					AIScript1.currentCheckpoint = 0;
					
					
				}
				
			}
			
		}
		
		
		if ( other.gameObject.tag	== "Enemy2" )
		{
			Debug.Log("enemy2 pass");
			
			if(this.transform	==	((AIScript2)enemy2Transform.GetComponent(typeof(AIScript2))).checkPointArray[AIScript2.currentCheckpoint].transform)				// Current CheckPoint
			{
				
				if(AIScript2.currentCheckpoint +1	<		((AIScript2)enemy2Transform.GetComponent(typeof(AIScript2))).checkPointArray.Length)
				{
					if(AIScript2.currentCheckpoint==0)												//  When Finishline Pass Lap Increment
					AIScript2.currentLap++;
					
					AIScript2.currentCheckpoint++;						// Incremented CheckPoint  
					
				}
				else
				{
					AIScript2.currentCheckpoint = 0;
					
					
				}
				
			}
			
		}
		
		
		
		if ( other.gameObject.tag	== "Enemy3"	)
		{
			Debug.Log("enemy3 pass");
			
			
			if(this.transform	==	((AIScript3)enemy3Transform.GetComponent(typeof(AIScript3))).checkPointArray[AIScript3.currentCheckpoint].transform)				// Current CheckPoint
			{
				
				if(AIScript3.currentCheckpoint +1	<		((AIScript3)enemy3Transform.GetComponent(typeof(AIScript3))).checkPointArray.Length)
				{
					if(AIScript3.currentCheckpoint==0)												//  When Finishline Pass Lap Increment
					AIScript3.currentLap++;							
					
					AIScript3.currentCheckpoint++;						// Incremented CheckPoint  
					
				}
				else
				{
					AIScript3.currentCheckpoint = 0;
					
					
				}
				
			}
			
		}			
		
	}
	
	
	//  FUNCTION TO ENABLE THE TRANSPARENCY OF THE MATERIAL WHEN THE OBJECT PASSES
	
	public void	visualAid ()
	{	
		//  CALCULATE THE NUMBER OF CHECKPOINTS AND ASSIGN THEM ALL A TRANSPARENCY OF 20% 
		foreach(Transform a in ((CarControl)playerTransform.GetComponent(typeof(CarControl))).checkPointArray) 
		{
			
			// Every checkpoint is dimmed first, so the raise to 0.8 below must come after it or it
			// would be overwritten.
			float 	colorI =0.2f;										// Initial Trasparency Color
			
			Color	tempColor = a.renderer.material.color;
			
			tempColor.a  = colorI;
			
			a.renderer.material.color = tempColor;			// Color value is given to the renderer.material.color 
			
		}
		//  ASSIGN TO THE CURRENT CHECKPOINT A TRANSPARENCY OF 80% 
		float	colorF	=0.8f;											// Initial Trasparency Color
		
		// currentCheckpoint has already advanced, so this highlights the next target, not the one
		// just passed.
		Color	tempColor2	=	((CarControl)playerTransform.GetComponent(typeof(CarControl))).checkPointArray[CarControl.currentCheckpoint].renderer.material.color;
		
		tempColor2.a	=	colorF;
		
		((CarControl)playerTransform.GetComponent(typeof(CarControl))).checkPointArray[CarControl.currentCheckpoint].renderer.material.color	=	tempColor2;
	}
	
	
	
	
}
