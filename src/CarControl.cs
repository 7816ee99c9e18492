/*
 * Drives a player car built on four WheelColliders from touch buttons, optional tilt steering and
 * the X key, and tracks its race progress. Awake finds the on-screen GUI objects by name and lays
 * them out, and Start loads the saved upgrade levels and shifts the centre of mass; both must run
 * before FixedUpdate, which reads those objects every physics step. Each FixedUpdate computes
 * checkpoint progress, steering, gearing, nitro and motor torque, and starts TouchControler, which
 * writes axisV, the brakes, the tyre friction and the left/right flags that later steps consume.
 * Update spins and places the wheel meshes and sets the engine pitch. Several fields are static,
 * and Inventory.inventoryArray holds the nitro count in slot 0 and the rocket count in slot 1.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CarControl : MonoBehaviour {
    /// <summary>
    /// Replaced in Start by the array held on the "CheckpointArray" object, so anything assigned
    /// here in the inspector is overwritten.
    /// </summary>
    public Transform[] checkPointArray; 
	
	//direct variables:
	public static int currentCheckpoint;
	/// <summary>
	/// Static, so one value is shared by every CarControl; Awake resets it to 0 and FixedUpdate
	/// weights it by 100000000 in positionCounter.
	/// </summary>
	public static int currentLap;
	/// <summary>
	/// Straight-line distance from the car to checkPointArray[currentCheckpoint], recomputed every
	/// physics step.
	/// </summary>
	public float distance;         //distance tween checkpoint
	public float oldDistance;      //for wrong way check
	/// <summary>
	/// Counts down while the car is moving away from its checkpoint; the wrong-way sign appears
	/// once it drops below zero, and it is reset to 4 whenever the car closes in again.
	/// </summary>
	public float timerW = 3;
	public int wrong;              //wrong way check
	/// <summary>
	/// Static, set in Start from the car's spawn position.
	/// </summary>
	public static Vector3 startPos; //startPostion
	public Transform wheelFRTrans; //wheels
	public Transform wheelFLTrans; //same
	public Transform wheelRRTrans; //same
	public Transform wheelRLTrans; //same
	public Vector3 lastPosition;   //world position last frame
	/// <summary>
	/// Speed in velocity units at which steering reaches highSpeedSteerAngle; below it the angle is
	/// blended from lowSpeedSteerAngle.
	/// </summary>
	public float lowestSteerAtSpeed = 50;  //when speeding, slow down steering to more arcadey feeling
	public float lowSpeedSteerAngle = 40;
	public float highSpeedSteerAngle = 8;
	public float decelerationSpeed = 80;
	public float activeTorque;
	public float defaultTopSpeed;
	public float axisH;
	/// <summary>
	/// Throttle direction fed into motor torque: 1 drives forward, and TouchControler sets -1 while
	/// a reverse button is held.
	/// </summary>
	public float axisV = 1;
	
	//TEXTURES FOR GUI
	
	//buttons
	public float axisHold;
	public GUITexture nextButton;
	public GUITexture fireButton;
	public GUITexture camButton;
	public GUITexture reverseButton;
	public GUITexture reverseButton2;
	public GUITexture leftButton;
	public GUITexture rightButton;
	public GUITexture resetButton;
	public GUITexture wrongWay;
	public GUITexture dashboard;
	
	public int gearRatio = 8;
	
	public int screenHeight;
	public int screenWidth;
	
	public GUIText guiSpeed;
	
	//inventory
	public GUIText guiNitro;
	public GUIText guiRocket;
	public GUITexture iconRocket;
	public GUITexture iconEMP;
	public GUITexture iconNitro;
	public GUITexture iconMine;
	
	//temp info
	public bool next;
	public float nextTime;
	
	//BACK SIDE OF CAR:
	
	Vector3 center;
	Vector3 centerChange;
	/// <summary>
	/// Seconds of boost left; Start and the end of each boost set it to 1.5 + 0.5 * nitroForce.
	/// </summary>
	public float nitroTime;
	/// <summary>
	/// True while a boost is running; set by the X key or the nitro button, each of which spends
	/// one item from inventory slot 0.
	/// </summary>
	public bool nitro;
	public ParticleSystem nitroEmitter;
	public AudioClip nitroSound;

    /// <summary>
    /// Static progress score, so cars can be ranked by comparing it; larger means farther along the
    /// race.
    /// </summary>
    public static float positionCounter; //how far from start is player
    /// <summary>
    /// Number of times currentCheckpoint has changed since this car started, counted in
    /// FixedUpdate.
    /// </summary>
    public int checkPointCounter;
    /// <summary>
    /// currentCheckpoint as seen on the previous physics step, used to detect when it changes.
    /// </summary>
    int tempCheck;
    public GameObject[] respawns;
	
	//Controls:
	public static int cameraPos;
	/// <summary>
	/// Steering multiplier loaded from PlayerPrefs; values under 5 are replaced by 25.
	/// </summary>
	public static int sensitivity;
	/// <summary>
	/// 1 selects tilt steering from the accelerometer; any other value uses the left and right
	/// buttons.
	/// </summary>
	public static int tiltBool;
	/// <summary>
	/// 1 while the camera button is locked for one second after a switch.
	/// </summary>
	public int camWait;
	
	//ingame feature determinant
	public static int nextWeapon;
	/// <summary>
	/// Set by TouchControler only on the frame a fire touch begins and a rocket is in inventory
	/// slot 1.
	/// </summary>
	public static bool fireButtonPress;
	public static bool empButtonPress;
	/// <summary>
	/// Upgrade level read from PlayerPrefs; it lengthens each boost by 0.5 seconds per level.
	/// </summary>
	public float nitroForce;
	public int selectedCar;
	
	//shop features determining settings
	public int torqueLvl;  //INCREMENT TG TORQUE
	/// <summary>
	/// Every level adds 2 to the speed limit, so the limit is topSpeed + topSpeedLvl*2.
	/// </summary>
	public int topSpeedLvl;//INCREMENT TO TOP SPEED

	//direct
	public int toggle = 0;
	//Wheels
	public WheelCollider wheelFR;
	public WheelCollider wheelFL;
	public WheelCollider wheelRR;
	public WheelCollider wheelRL;
	//wheel Completion
	public float currentSpeed;
	/// <summary>
	/// Speed limit without upgrades; nitro raises it temporarily, and defaultTopSpeed restores it.
	/// </summary>
	public float topSpeed;
	//torque
	public float torque=50;
	/// <summary>
	/// Base drive torque; torqueLvl is added to it and the sum is scaled by currentGear and axisV.
	/// </summary>
	public float maxTorque=50;
	public float minTorque=25;
	//reverse speed
	public float maxReverseSpeed=50;
	//brakes
	public float maxBrakeTorque=150;
	private bool braked;
	//stability
	private float mySidewayFriction;
	private float myForwardFriction;
	private float slipSidewayFriction;
	private float slipForwardFriction;
	//GUI Settings
	public float fontSize;
	//Directional controller
	public int left;
	public int right;
	/// <summary>
	/// Button steering input that ramps by 0.1 per physics step toward 1 (right) or -1 (left).
	/// </summary>
	public float turn;
	
	/// <summary>
	/// Torque multiplier chosen from currentSpeed; it gives full torque from a standstill and less
	/// at higher speed.
	/// </summary>
	public float currentGear;
	
	/// <summary>
	/// Runs before Start: resets the static lap and checkpoint counters, finds and sizes the
	/// on-screen controls, and reads the input settings.
	/// </summary>
	public virtual void Awake() {
			
		// Static fields outlive a scene, so they are cleared here when a race loads.
		currentLap = 0;
		currentCheckpoint = 0;
		//GUI SETUP:
		
		//find display size
		screenHeight = Screen.height;
		// fontSize = Screen.height / 20 uses integer division before being stored as a float; a
		// 720-pixel screen gives 36, and every button rectangle below is a multiple of it.
		screenWidth = Screen.width;
		//set font size relative to display
		fontSize= screenHeight/20;
 		
		//BUTTON VARIABLES AND POSITIONS
		fireButton = GameObject.Find("fireButton").guiTexture;
		// Each name must match a scene object that has the given component, or the field is left
		// unusable and later calls on it fail.
		nextButton = GameObject.Find("nitroButton").guiTexture;
		reverseButton = GameObject.Find("reverse").guiTexture;
		reverseButton2 = GameObject.Find("reverse2").guiTexture;
		leftButton = GameObject.Find("left").guiTexture;
		rightButton = GameObject.Find("right").guiTexture;
		guiSpeed = GameObject.Find("guiSpeed").guiText;
		guiRocket = GameObject.Find("guiRocket").guiText;
		guiNitro = GameObject.Find("guiNitro").guiText;
		resetButton = GameObject.Find("reset").guiTexture;
		camButton = GameObject.Find("next").guiTexture;
		wrongWay = GameObject.Find("wrongWay").guiTexture;
		dashboard = GameObject.Find("GUIdashboard").guiTexture;
		
		//Customize
		guiRocket.fontSize = (int)fontSize*1;
		guiNitro.fontSize = (int)fontSize*1;
		guiSpeed.fontSize = (int)(fontSize*1.8f);
		
		//Position POSITIONS
		fireButton.pixelInset = new Rect(screenWidth-fontSize*3.3f, fontSize*6, fontSize*3 , fontSize*3);
		nextButton.pixelInset = new Rect(10, fontSize*6, fontSize*3 , fontSize*3);
		reverseButton.pixelInset = new Rect(screenWidth-fontSize*9.3f, 15, fontSize*3.3f , fontSize*3.3f);
		reverseButton2.pixelInset = new Rect((fontSize*6.3f), 15, fontSize*3.3f , fontSize*3.3f);
		dashboard.pixelInset = new Rect(screenWidth*0.5f-fontSize*12, screenHeight-fontSize*4, fontSize*24 , fontSize*4);
		leftButton.pixelInset = new Rect(10, 10, fontSize*4 , fontSize*4);
		rightButton.pixelInset = new Rect(screenWidth-fontSize*4.3f, 10, fontSize*4 , fontSize*4);
		guiSpeed.pixelOffset = new Vector2(screenWidth/2, screenHeight-fontSize*2.5f);
		guiNitro.pixelOffset = new Vector2(fontSize*3, fontSize*6);
		guiRocket.pixelOffset = new Vector2(screenWidth-fontSize*3,fontSize*6);
		resetButton.pixelInset = new Rect(20, screenHeight-fontSize*3, fontSize*3 , fontSize*3);
		camButton.pixelInset = new Rect(screenWidth-fontSize*3.3f, screenHeight-fontSize*3, fontSize*3 , fontSize*2.6f);
		wrongWay.pixelInset = new Rect(screenWidth/2-fontSize*2, screenHeight-fontSize*5.6f, fontSize*4 , fontSize*2);
		
		// GetInt returns 0 for a key that was never saved, so first runs fall into the default of
		// 25.
		sensitivity = PlayerPrefs.GetInt("Sensitivity");
		if(sensitivity<5)
			sensitivity=25; 

		selectedCar = PlayerPrefs.GetInt("Car");
		tiltBool = PlayerPrefs.GetInt("Tilt");
	
		// The wrong-way sign stays hidden until the countdown in FixedUpdate runs out.
		wrongWay.enabled = false;
	}
	
	/// <summary>
	/// Runs after every Awake: stores the base speed, fetches the checkpoints and respawn points,
	/// lowers the centre of mass, and loads the upgrade levels for the chosen car.
	/// </summary>
	public virtual void Start() {
		//Data storage
			defaultTopSpeed = topSpeed;

        // Requires a scene object named "CheckpointArray" with a CheckpointCounterOnPlayer
        // component.
        checkPointArray = GameObject.Find("CheckpointArray").GetComponent<CheckpointCounterOnPlayer>().checkPointArray;
		//set brakes to 0
		axisV=1;
		//Player start pos
		respawns = GameObject.FindGameObjectsWithTag("Respawn");
		// Respawn points are collected once here, so the reset button only knows objects tagged
		// "Respawn" at startup.
		startPos = transform.position;
		
		//set nitro partical to off
		nitroEmitter.enableEmission = false;
		
		//COM manipulation
		centerChange = new Vector3(0,-0.7f,0.2f);
		// Moves the centre of mass 0.7 down and 0.2 forward in the body's local space, which makes
		// the car harder to roll over in corners.
		rigidbody.centerOfMass = rigidbody.centerOfMass + centerChange; 
		
        //car settings

		
		if(selectedCar == 1){

            // Only cars 1 to 3 load saved levels; any other selectedCar keeps the inspector values
            // of torqueLvl, topSpeedLvl and nitroForce.
            torqueLvl = PlayerPrefs.GetInt("Car1torL");
            topSpeedLvl = PlayerPrefs.GetInt("Car1topSL");
            nitroForce = PlayerPrefs.GetInt("Car1nitroL");  
	}else if(selectedCar == 2){


            torqueLvl = PlayerPrefs.GetInt("Car2torL");
            topSpeedLvl = PlayerPrefs.GetInt("Car2topSL");
            nitroForce = PlayerPrefs.GetInt("Car2nitroL");

		}else if(selectedCar == 3){
			
			
            torqueLvl = PlayerPrefs.GetInt("Car3torL");
            topSpeedLvl = PlayerPrefs.GetInt("Car3topSL");
            nitroForce = PlayerPrefs.GetInt("Car3nitroL");

        }
        // For example, nitroForce 2 gives 1.5 + 1.0 = 2.5 seconds of boost.
        nitroTime = 1.5f + 0.5f*nitroForce;
	}
	//Generic wheel function
	public virtual void FixedUpdate() {

        // Compared against nitro and next below; it is always true.
        bool doIt = true;

        // Shows the count against the cap selectedCar + 1, which Update enforces, so car 2
        // displays as "n/3".
        guiNitro.text = Inventory.inventoryArray[0].ToString() + "/" + (selectedCar + 1);
        guiRocket.text = Inventory.inventoryArray[1].ToString() + "/" + (selectedCar + 1);
		
        //Determines whether player is using tilt or steer
        if( tiltBool == 1)
        {
            // Tilt hides the steering buttons and uses the accelerometer's x as the steering
            // input; button mode zeroes axisH so only turn steers.
            leftButton.enabled = false;
            rightButton.enabled = false;
			axisH = Input.acceleration.x;
		} else  
        {
            leftButton.enabled = true;
            rightButton.enabled = true;
			axisH = 0;
		}
		
		//Turning while idle:
		if(right == 1)
			turn = turn + 0.1f;
		else if (left == 1)
			turn = turn - 0.1f;
		else 
			turn = 0;
		// turn grows by 0.1 per step while right is held (right wins if both flags are set),
		// shrinks while left is held, snaps to 0 when neither is held, and is clamped to [-1, 1],
		// so full lock takes ten physics steps.
		if(turn > 1)
			turn = 1;
		if(turn < -1)
			turn = -1;
			
		//CHECKPOINT COUNTER:
		//Distance measuring controller
		Transform targetPos = checkPointArray[currentCheckpoint];
		// currentCheckpoint is not advanced in this class; it is only read here and reset in
		// Awake.
		distance = Vector3.Distance(targetPos.position, transform.position);
		
		// Each change of index, forward or otherwise, adds one to the counter.
		if (currentCheckpoint!=tempCheck)
			checkPointCounter+=1;
		// After this step, positionCounter = 100000 - distance + checkPointCounter*100000 +
		// currentLap*100000000; for example, lap 1, three checkpoints and 40 units to go gives
		// 100399960, and the ranking holds while distance stays under 100000.
		tempCheck = currentCheckpoint;
		 
		
		//Sets value for position tweening
		positionCounter = 100000 - distance + (checkPointCounter*100000) +(currentLap*100000000);
		
		//COM Tweaking
		center = rigidbody.centerOfMass;
		
		//Touch controller, runs touch control coroutine
		StartCoroutine(TouchControler());
		
		//Wrong way counter, counts when player is travelling wrong way
		if (wrong==1)
			timerW-= Time.deltaTime;
		// wrong still holds the previous step's result here, because detection runs further down;
		// a step closer to the checkpoint hides the sign and refills the timer.
		if (wrong == 0)
		{
			wrongWay.enabled = false;
			timerW=4;
		}
		if (timerW<0)
		    wrongWay.enabled = true;
		
		//wrong way detection
		if(distance>oldDistance)
			wrong = 1;
		else
			wrong = 0;
		
		// Saves this step's distance so that the next step can tell whether the car is getting
		// farther from its checkpoint.
		oldDistance = distance;
			
		//Steering:

		
		//steer angle according to speed to be storage tweaked
		//arcadey handling
		float speedFactor = rigidbody.velocity.magnitude / lowestSteerAtSpeed;
		// Lerp clamps speedFactor to 0..1; at velocity 25 it is 0.5 and the angle is halfway, 24
		// degrees with the defaults, and at 50 or above it is 8.
		float currentSteerAngle = Mathf.Lerp(lowSpeedSteerAngle, highSpeedSteerAngle, speedFactor);
		//applay steer angle acording to axis input
		wheelFR.steerAngle = currentSteerAngle * (axisH + turn) * (sensitivity*Time.deltaTime);
		wheelFL.steerAngle = currentSteerAngle * (axisH + turn) * (sensitivity*Time.deltaTime);
		
		
		//calculate current speed from rear wheel rotation
		currentSpeed = 6*wheelRL.radius*wheelRL.rpm*60/1000;
		currentSpeed = Mathf.Round(currentSpeed);
		guiSpeed.text = ((int)currentSpeed).ToString();  //round up speedometer
		
		//set buttons to green if user has items to use
		//green = has items
		//white = no items
		if(Inventory.inventoryArray[0]>0)
			nextButton.color = Color.green;
		else
			nextButton.color = Color.white;

		// Green marks a fire button that has rockets to use; the nitro button above follows the
		// same rule for slot 0.
		if(Inventory.inventoryArray[1]>0)
			fireButton.color = Color.green;
		else
			fireButton.color = Color.white;

		
		//if player runs out of nitro turn off the nitro
		if(nitroTime<= 0)
		{
			// The check comes before the countdown below, so a boost ends on the step after
			// nitroTime reaches zero, and the timer is refilled for the next boost.
			nitro = false;
			nitroEmitter.enableEmission = false;
			nitroTime = 1.5f + 0.5f*nitroForce;
			
            topSpeed = defaultTopSpeed ;
		}
			
		// While boosting, the limit becomes (defaultTopSpeed + topSpeedLvl*2) * 1.2, for example
		// (150 + 10) * 1.2 = 192, and a 1500 force is pushed along the car's local forward axis
		// while it is below that limit.
		if (nitro == doIt)
		{
			//enable nitro emitter
			nitroEmitter.enableEmission = true;  
			nitroTime-=Time.deltaTime;
            topSpeed = (defaultTopSpeed + topSpeedLvl*2)*1.2f;
			
			if(currentSpeed < topSpeed)
				rigidbody.AddRelativeForce(0, 0, 1500);
		}
			
			
		//if user has just nitroed (has no nitro left) do not enable nitro control until previous nitro is over
		//this is to fix a bug, leave as is..
		if (nextTime<= 0)
		{
			next = false;
			nextTime=1;
		}	
		
		if (next == doIt)
			nextTime-=Time.deltaTime*2; 
	
		//gear ratio manipulation
		
		if(currentSpeed<40)
			currentGear = 1;
		else if (currentSpeed< 60)
			currentGear=0.650f;
		else if (currentSpeed< 80)
			currentGear=0.550f;
		else if (currentSpeed< 120)
			currentGear=0.50f;
        else if (currentSpeed < topSpeed + topSpeedLvl*2)
			currentGear=0.48f;
		
		//apply nitro click
		if(!nitro)
		{
			// Keyboard nitro, checked only when no boost is running, so a press can't stack boosts
			// or spend a second item.
			if(Input.GetKey(KeyCode.X) && Inventory.inventoryArray[0]>0)
			{
				audio.PlayOneShot(nitroSound);
				nitro=true;
				Inventory.inventoryArray[0]= Inventory.inventoryArray[0]-1;
			}

		
		}

		//Driving controller
		//Go while still below maximum speed
        if (currentSpeed < topSpeed + topSpeedLvl*2 && currentSpeed > -maxReverseSpeed)
		{
            // Gears: below 40 full torque, below 60 0.65, below 80 0.55, below 120 0.5, then 0.48
            // up to the limit; at or past the limit the gear keeps its last value, but torque is
            // zero there anyway. At 72 with maxTorque 50 and torqueLvl 2, each rear wheel gets
            // 52*0.55 = 28.6, negated in reverse.
            wheelRR.motorTorque = (maxTorque + torqueLvl)*currentGear*axisV;
            wheelRL.motorTorque = (maxTorque + torqueLvl)*currentGear*axisV;
		}else
		{
			//stop at top speed
			wheelRR.motorTorque = 0;
			wheelRL.motorTorque = 0;
		}
	}
	//Wheel rotation and post update controller
	public virtual void Update() {

		//made textures rotate
		wheelFLTrans.Rotate(wheelFL.rpm/60*360*Time.deltaTime, 0, 0);
		// Spins each wheel mesh about its local x by rpm/60 turns per second; 600 rpm is 3600
		// degrees per second, about 58 degrees in a 0.016 second frame.
		wheelFRTrans.Rotate(wheelFR.rpm/60*360*Time.deltaTime, 0, 0);
		wheelRRTrans.Rotate(wheelRR.rpm/60*360*Time.deltaTime, 0, 0);
		wheelRLTrans.Rotate(wheelRL.rpm/60*360*Time.deltaTime, 0, 0);
		
		
		//Make fron wheels turn while cornering
       float localZL = wheelFL.steerAngle - wheelFLTrans.localEulerAngles.z;
       Vector3 anglesL = wheelFLTrans.localEulerAngles;
       anglesL.y = localZL;
       wheelFLTrans.localEulerAngles = anglesL;
        
       float localZR = wheelFR.steerAngle - wheelFRTrans.localEulerAngles.z;
       Vector3 anglesR = wheelFRTrans.localEulerAngles;
       anglesR.y = localZR;
       wheelFRTrans.localEulerAngles = anglesR;
		
		// Caps both item counts at selectedCar + 1, so an item picked up beyond the cap is
		// discarded on the next frame.
		if(Inventory.inventoryArray[0]>selectedCar+1)
			Inventory.inventoryArray[0]=selectedCar+1;
		
		if(Inventory.inventoryArray[1]>selectedCar+1)
			Inventory.inventoryArray[1]=selectedCar+1;
		
		//locate where wheels are. Important
		WheelPosition();
		//sound of car engine calculation
		EngineSound();
		
	}
	// Touch Input controller
	public virtual IEnumerator TouchControler() {
			// Runs up to its first yield during each FixedUpdate call, so input handling happens
			// in that same physics step; it only stays suspended past the step after a camera
			// switch. It maps each touch on the on-screen buttons to throttle direction, brakes,
			// tyre grip, steering flags, respawn, fire, camera and nitro.
			float mySidewayFriction;
			float myForwardFriction;
			WheelFrictionCurve slipSidewayFriction;
			WheelFrictionCurve slipForwardFriction;
			// With no fingers down, everything returns to driving: forward throttle, no rear
			// brake, sideways grip 0.045, forward grip 0.65, and steering flags cleared.
			if(Input.touchCount == 0 ) {
				axisV = 1;
				wheelRR.brakeTorque = 0;
				wheelRL.brakeTorque = 0; 
				mySidewayFriction = 0.045f;
				// WheelFrictionCurve is a struct, so each curve is copied, changed and assigned
				// back; changing only the copy would not affect the wheel.
				slipSidewayFriction = wheelRR.sidewaysFriction;
				slipSidewayFriction.stiffness = mySidewayFriction;
				wheelRR.sidewaysFriction = slipSidewayFriction;
				mySidewayFriction = 0.045f;
				slipSidewayFriction = wheelRL.sidewaysFriction;
				slipSidewayFriction.stiffness = mySidewayFriction;
				wheelRL.sidewaysFriction = slipSidewayFriction;
				mySidewayFriction = 0.045f;
				slipSidewayFriction = wheelFR.sidewaysFriction;
				slipSidewayFriction.stiffness = mySidewayFriction;
				wheelFR.sidewaysFriction = slipSidewayFriction;
				mySidewayFriction = 0.045f;
				slipSidewayFriction = wheelFL.sidewaysFriction;
				slipSidewayFriction.stiffness = mySidewayFriction;
				wheelFL.sidewaysFriction = slipSidewayFriction;
				myForwardFriction = 0.65f;
				slipForwardFriction = wheelRR.forwardFriction;
				slipForwardFriction.stiffness = myForwardFriction;
				wheelRR.forwardFriction = slipForwardFriction;
				myForwardFriction = 0.65f;
				slipForwardFriction = wheelRL.forwardFriction;
				slipForwardFriction.stiffness = myForwardFriction;
				wheelRL.forwardFriction = slipForwardFriction;
				myForwardFriction = 0.65f;
				slipForwardFriction = wheelFR.forwardFriction;
				slipForwardFriction.stiffness = myForwardFriction;
				wheelFR.forwardFriction = slipForwardFriction;
				myForwardFriction = 0.65f;
				slipForwardFriction = wheelFL.forwardFriction;
				slipForwardFriction.stiffness = myForwardFriction;
				wheelFL.forwardFriction = slipForwardFriction;
				left = 0;
				right=0;
			
			}//stop both response
			
			// Touches are handled in order; later touches can overwrite flags set by earlier ones
			// in the same pass.
			int i=0; int touchCount = Input.touchCount;
			while (i < touchCount) {
			Touch touch = Input.GetTouch(i);
				
			//REVERSE ON
			//quick reverse
			if (touch.phase == TouchPhase.Began && reverseButton.HitTest(touch.position)) { 
					// Pressing reverse flips the throttle to -1, brakes both rear wheels with
					// maxBrakeTorque, and drops the grip to 0.02 sideways and 0.4 forward, so the
					// car slides.
					axisV = -1;
					wheelRR.brakeTorque = maxBrakeTorque;
					wheelRL.brakeTorque = maxBrakeTorque; 
					mySidewayFriction = 0.02f;
					slipSidewayFriction = wheelRR.sidewaysFriction;
					slipSidewayFriction.stiffness = mySidewayFriction;
					wheelRR.sidewaysFriction = slipSidewayFriction;
					mySidewayFriction = 0.02f;
					slipSidewayFriction = wheelRL.sidewaysFriction;
					slipSidewayFriction.stiffness = mySidewayFriction;
					wheelRL.sidewaysFriction = slipSidewayFriction;
					mySidewayFriction = 0.02f;
					slipSidewayFriction = wheelFR.sidewaysFriction;
					slipSidewayFriction.stiffness = mySidewayFriction;
					wheelFR.sidewaysFriction = slipSidewayFriction;
					mySidewayFriction = 0.02f;
					slipSidewayFriction = wheelFL.sidewaysFriction;
					slipSidewayFriction.stiffness = mySidewayFriction;
					wheelFL.sidewaysFriction = slipSidewayFriction;
					myForwardFriction = 0.400f;
					slipForwardFriction = wheelRR.forwardFriction;
					slipForwardFriction.stiffness = myForwardFriction;
					wheelRR.forwardFriction = slipForwardFriction;
					myForwardFriction = 0.400f;
					slipForwardFriction = wheelRL.forwardFriction;
					slipForwardFriction.stiffness = myForwardFriction;
					wheelRL.forwardFriction = slipForwardFriction;
					myForwardFriction = 0.400f;
					slipForwardFriction = wheelFR.forwardFriction;
					slipForwardFriction.stiffness = myForwardFriction;
					wheelFR.forwardFriction = slipForwardFriction;
					myForwardFriction = 0.400f;
					slipForwardFriction = wheelFL.forwardFriction;
					slipForwardFriction.stiffness = myForwardFriction;
					wheelFL.forwardFriction = slipForwardFriction;
					
				}
				
			// The second reverse button applies the same reverse, brake and grip settings.
			if (touch.phase == TouchPhase.Began && reverseButton2.HitTest(touch.position)) { 
					axisV = -1;
					wheelRR.brakeTorque = maxBrakeTorque;
					wheelRL.brakeTorque = maxBrakeTorque;
					mySidewayFriction = 0.02f;
					slipSidewayFriction = wheelRR.sidewaysFriction;
					slipSidewayFriction.stiffness = mySidewayFriction;
					wheelRR.sidewaysFriction = slipSidewayFriction;
					mySidewayFriction = 0.02f;
					slipSidewayFriction = wheelRL.sidewaysFriction;
					slipSidewayFriction.stiffness = mySidewayFriction;
					wheelRL.sidewaysFriction = slipSidewayFriction;
					mySidewayFriction = 0.02f;
					slipSidewayFriction = wheelFR.sidewaysFriction;
					slipSidewayFriction.stiffness = mySidewayFriction;
					wheelFR.sidewaysFriction = slipSidewayFriction;
					mySidewayFriction = 0.02f;
					slipSidewayFriction = wheelFL.sidewaysFriction;
					slipSidewayFriction.stiffness = mySidewayFriction;
					wheelFL.sidewaysFriction = slipSidewayFriction;
					myForwardFriction = 0.4f;
					slipForwardFriction = wheelRR.forwardFriction;
					slipForwardFriction.stiffness = myForwardFriction;
					wheelRR.forwardFriction = slipForwardFriction;
					myForwardFriction = 0.4f;
					slipForwardFriction = wheelRL.forwardFriction;
					slipForwardFriction.stiffness = myForwardFriction;
					wheelRL.forwardFriction = slipForwardFriction;
					myForwardFriction = 0.4f;
					slipForwardFriction = wheelFR.forwardFriction;
					slipForwardFriction.stiffness = myForwardFriction;
					wheelFR.forwardFriction = slipForwardFriction;
					myForwardFriction = 0.4f;
					slipForwardFriction = wheelFL.forwardFriction;
					slipForwardFriction.stiffness = myForwardFriction;
					wheelFL.forwardFriction = slipForwardFriction;
					
				}
				
				// A finger resting on a reverse button keeps reapplying the reverse state every
				// step, so it persists while held.
				if (touch.phase == TouchPhase.Stationary && reverseButton.HitTest(touch.position)) {
					axisV = -1;
					wheelRR.brakeTorque = maxBrakeTorque;
					wheelRL.brakeTorque = maxBrakeTorque;
					mySidewayFriction = 0.02f;
					slipSidewayFriction = wheelRR.sidewaysFriction;
					slipSidewayFriction.stiffness = mySidewayFriction;
					wheelRR.sidewaysFriction = slipSidewayFriction;
					mySidewayFriction = 0.02f;
					slipSidewayFriction = wheelRL.sidewaysFriction;
					slipSidewayFriction.stiffness = mySidewayFriction;
					wheelRL.sidewaysFriction = slipSidewayFriction;
					mySidewayFriction = 0.02f;
					slipSidewayFriction = wheelFR.sidewaysFriction;
					slipSidewayFriction.stiffness = mySidewayFriction;
					wheelFR.sidewaysFriction = slipSidewayFriction;
					mySidewayFriction = 0.02f;
					slipSidewayFriction = wheelFL.sidewaysFriction;
					slipSidewayFriction.stiffness = mySidewayFriction;
					wheelFL.sidewaysFriction = slipSidewayFriction;
					myForwardFriction = 0.4f;
					slipForwardFriction = wheelRR.forwardFriction;
					slipForwardFriction.stiffness = myForwardFriction;
					wheelRR.forwardFriction = slipForwardFriction;
					myForwardFriction = 0.4f;
					slipForwardFriction = wheelRL.forwardFriction;
					slipForwardFriction.stiffness = myForwardFriction;
					wheelRL.forwardFriction = slipForwardFriction;
					myForwardFriction = 0.4f;
					slipForwardFriction = wheelFR.forwardFriction;
					slipForwardFriction.stiffness = myForwardFriction;
					wheelFR.forwardFriction = slipForwardFriction;
					myForwardFriction = 0.4f;
					slipForwardFriction = wheelFL.forwardFriction;
					slipForwardFriction.stiffness = myForwardFriction;
					wheelFL.forwardFriction = slipForwardFriction;
			}
				
			if (touch.phase == TouchPhase.Stationary && reverseButton2.HitTest(touch.position)) { 
			axisV = -1;
					wheelRR.brakeTorque = maxBrakeTorque;
					wheelRL.brakeTorque = maxBrakeTorque;
					mySidewayFriction = 0.02f;
					slipSidewayFriction = wheelRR.sidewaysFriction;
					slipSidewayFriction.stiffness = mySidewayFriction;
					wheelRR.sidewaysFriction = slipSidewayFriction;
					mySidewayFriction = 0.02f;
					slipSidewayFriction = wheelRL.sidewaysFriction;
					slipSidewayFriction.stiffness = mySidewayFriction;
					wheelRL.sidewaysFriction = slipSidewayFriction;
					mySidewayFriction = 0.02f;
					slipSidewayFriction = wheelFR.sidewaysFriction;
					slipSidewayFriction.stiffness = mySidewayFriction;
					wheelFR.sidewaysFriction = slipSidewayFriction;
					mySidewayFriction = 0.02f;
					slipSidewayFriction = wheelFL.sidewaysFriction;
					slipSidewayFriction.stiffness = mySidewayFriction;
					wheelFL.sidewaysFriction = slipSidewayFriction;
					myForwardFriction = 0.4f;
					slipForwardFriction = wheelRR.forwardFriction;
					slipForwardFriction.stiffness = myForwardFriction;
					wheelRR.forwardFriction = slipForwardFriction;
					myForwardFriction = 0.4f;
					slipForwardFriction = wheelRL.forwardFriction;
					slipForwardFriction.stiffness = myForwardFriction;
					wheelRL.forwardFriction = slipForwardFriction;
					myForwardFriction = 0.4f;
					slipForwardFriction = wheelFR.forwardFriction;
					slipForwardFriction.stiffness = myForwardFriction;
					wheelFR.forwardFriction = slipForwardFriction;
					myForwardFriction = 0.4f;
					slipForwardFriction = wheelFL.forwardFriction;
					slipForwardFriction.stiffness = myForwardFriction;
					wheelFL.forwardFriction = slipForwardFriction;
			}
			
			//RIGHT ON
			if (touch.phase == TouchPhase.Began && rightButton.HitTest(touch.position)) 
				right = 1;
			
			// Began and Stationary touches on a steering button keep its flag at 1; FixedUpdate
			// turns the flags into the turn ramp.
			if (touch.phase == TouchPhase.Began && leftButton.HitTest(touch.position)) 
				left=1;
			
			//hold to mod turnit
			if (touch.phase == TouchPhase.Stationary && rightButton.HitTest(touch.position)) 
				right = 1;
			
			if (touch.phase == TouchPhase.Stationary && leftButton.HitTest(touch.position)) 
				left=1;
			
			//Slide button
			//REVERSE CORNERING
			if(touch.phase == TouchPhase.Moved) {
			
			// A finger dragged onto a button counts as pressing it, so the player can slide
			// between controls without lifting.
			if (rightButton.HitTest(touch.position)) 
				right = 1;
			
			if (leftButton.HitTest(touch.position)) 
				left=1;
			
			// Sliding onto this reverse button also clears right, and sliding onto reverseButton2
			// clears left.
			if(reverseButton.HitTest(touch.position)) {    
				right=0;
				axisV = -1;
				wheelRR.brakeTorque = maxBrakeTorque;
				wheelRL.brakeTorque = maxBrakeTorque;
				mySidewayFriction = 0.02f;
				slipSidewayFriction = wheelRR.sidewaysFriction;
				slipSidewayFriction.stiffness = mySidewayFriction;
				wheelRR.sidewaysFriction = slipSidewayFriction;
				mySidewayFriction = 0.02f;
				slipSidewayFriction = wheelRL.sidewaysFriction;
				slipSidewayFriction.stiffness = mySidewayFriction;
				wheelRL.sidewaysFriction = slipSidewayFriction;
				mySidewayFriction = 0.02f;
				slipSidewayFriction = wheelFR.sidewaysFriction;
				slipSidewayFriction.stiffness = mySidewayFriction;
				wheelFR.sidewaysFriction = slipSidewayFriction;
				mySidewayFriction = 0.02f;
				slipSidewayFriction = wheelFL.sidewaysFriction;
				slipSidewayFriction.stiffness = mySidewayFriction;
				wheelFL.sidewaysFriction = slipSidewayFriction;
				myForwardFriction = 0.400f;
				slipForwardFriction = wheelRR.forwardFriction;
				slipForwardFriction.stiffness = myForwardFriction;
				wheelRR.forwardFriction = slipForwardFriction;
				myForwardFriction = 0.400f;
				slipForwardFriction = wheelRL.forwardFriction;
				slipForwardFriction.stiffness = myForwardFriction;
				wheelRL.forwardFriction = slipForwardFriction;
				myForwardFriction = 0.400f;
				slipForwardFriction = wheelFR.forwardFriction;
				slipForwardFriction.stiffness = myForwardFriction;
				wheelFR.forwardFriction = slipForwardFriction;
				myForwardFriction = 0.400f;
				slipForwardFriction = wheelFL.forwardFriction;
				slipForwardFriction.stiffness = myForwardFriction;
				wheelFL.forwardFriction = slipForwardFriction;
			}
				
			if(reverseButton2.HitTest(touch.position)) {
				left=0;
				axisV = -1;
				wheelRR.brakeTorque = maxBrakeTorque;
				wheelRL.brakeTorque = maxBrakeTorque;
				mySidewayFriction = 0.02f;
				slipSidewayFriction = wheelRR.sidewaysFriction;
				slipSidewayFriction.stiffness = mySidewayFriction;
				wheelRR.sidewaysFriction = slipSidewayFriction;
				mySidewayFriction = 0.02f;
				slipSidewayFriction = wheelRL.sidewaysFriction;
				slipSidewayFriction.stiffness = mySidewayFriction;
				wheelRL.sidewaysFriction = slipSidewayFriction;
				mySidewayFriction = 0.02f;
				slipSidewayFriction = wheelFR.sidewaysFriction;
				slipSidewayFriction.stiffness = mySidewayFriction;
				wheelFR.sidewaysFriction = slipSidewayFriction;
				mySidewayFriction = 0.02f;
				slipSidewayFriction = wheelFL.sidewaysFriction;
				slipSidewayFriction.stiffness = mySidewayFriction;
				wheelFL.sidewaysFriction = slipSidewayFriction;
				myForwardFriction = 0.400f;
				slipForwardFriction = wheelRR.forwardFriction;
				slipForwardFriction.stiffness = myForwardFriction;
				wheelRR.forwardFriction = slipForwardFriction;
				myForwardFriction = 0.400f;
				slipForwardFriction = wheelRL.forwardFriction;
				slipForwardFriction.stiffness = myForwardFriction;
				wheelRL.forwardFriction = slipForwardFriction;
				myForwardFriction = 0.400f;
				slipForwardFriction = wheelFR.forwardFriction;
				slipForwardFriction.stiffness = myForwardFriction;
				wheelFR.forwardFriction = slipForwardFriction;
				myForwardFriction = 0.400f;
				slipForwardFriction = wheelFL.forwardFriction;
				slipForwardFriction.stiffness = myForwardFriction;
				wheelFL.forwardFriction = slipForwardFriction;
			}
			}
			
			//let off steering buttun
				if (touch.phase == TouchPhase.Ended && rightButton.HitTest(touch.position)) 
				right = 0;
			
			// A touch ending on a steering button releases only that side.
			if (touch.phase == TouchPhase.Ended && leftButton.HitTest(touch.position)) 
				left=0;
			
			//Stop at touch
			if (touch.phase == TouchPhase.Ended && reverseButton.HitTest(touch.position)
				|| touch.phase == TouchPhase.Ended &&  reverseButton2.HitTest(touch.position)) {
					// Lifting off either reverse button restores forward throttle, releases the
					// brakes and returns the grip to 0.045 sideways and 0.65 forward.
					axisV = 1;
					wheelRR.brakeTorque = 0;
					wheelRL.brakeTorque = 0; 
					mySidewayFriction = 0.045f;
					slipSidewayFriction = wheelRR.sidewaysFriction;
					slipSidewayFriction.stiffness = mySidewayFriction;
					wheelRR.sidewaysFriction = slipSidewayFriction;
					mySidewayFriction = 0.045f;
					slipSidewayFriction = wheelRL.sidewaysFriction;
					slipSidewayFriction.stiffness = mySidewayFriction;
					wheelRL.sidewaysFriction = slipSidewayFriction;
					mySidewayFriction = 0.045f;
					slipSidewayFriction = wheelFR.sidewaysFriction;
					slipSidewayFriction.stiffness = mySidewayFriction;
					wheelFR.sidewaysFriction = slipSidewayFriction;
					mySidewayFriction = 0.045f;
					slipSidewayFriction = wheelFL.sidewaysFriction;
					slipSidewayFriction.stiffness = mySidewayFriction;
					wheelFL.sidewaysFriction = slipSidewayFriction;
					myForwardFriction = 0.65f;
					slipForwardFriction = wheelRR.forwardFriction;
					slipForwardFriction.stiffness = myForwardFriction;
					wheelRR.forwardFriction = slipForwardFriction;
					myForwardFriction = 0.65f;
					slipForwardFriction = wheelRL.forwardFriction;
					slipForwardFriction.stiffness = myForwardFriction;
					wheelRL.forwardFriction = slipForwardFriction;
					myForwardFriction = 0.65f;
					slipForwardFriction = wheelFR.forwardFriction;
					slipForwardFriction.stiffness = myForwardFriction;
					wheelFR.forwardFriction = slipForwardFriction;
					myForwardFriction = 0.65f;
					slipForwardFriction = wheelFL.forwardFriction;
					slipForwardFriction.stiffness = myForwardFriction;
					wheelFL.forwardFriction = slipForwardFriction;
			}
			
			//respawn control
			if (touch.phase == TouchPhase.Began && resetButton.HitTest(touch.position) && respawns.Length >0)
			{
				// Picks the respawn point nearest to the car by linear scan, then moves the car
				// there with zero linear and angular velocity.
				GameObject respawn = respawns[0];
				float currentDistance = Vector3.Distance(transform.position, respawns[0].transform.position);
				

				//sort closest player distance
				for (int n = 0; n < respawns.Length;n++)
				{
					float distance2 = Vector3.Distance(transform.position, respawns[n].transform.position);
		
						if (distance2 < currentDistance)
						{
							respawn = respawns[n];
							currentDistance = distance2;
						}
				}
				
				transform.position = respawn.transform.position;
				transform.rigidbody.velocity = new Vector3(0, 0, 0);
                // Copies the rotation from the respawn object's own Rigidbody, so every "Respawn"
                // object needs one.
                transform.rigidbody.rotation = respawn.rigidbody.rotation;
				transform.rigidbody.angularVelocity = Vector3.zero; 
			 
			}

            // Reassigned for every touch, so after the loop it reflects only the last touch
            // processed.
            if (touch.phase == TouchPhase.Began && fireButton.HitTest(touch.position) && Inventory.inventoryArray[1]>0)
			{
				fireButtonPress=true;
			}else
            {
				fireButtonPress=false;
			}
				
			
			//switch camera position
			if (touch.phase == TouchPhase.Began && camButton.HitTest(touch.position) && camWait==0)
			{
				// Cycles cameraPos 0, 1, 2, 0, then locks the button for one second.
				if (cameraPos == 2)
				{
					cameraPos=0;
					camWait=1;
					// Suspends this coroutine mid-loop, so any remaining touches from this pass
					// are handled only after the wait, using their stale Touch data.
					yield return new WaitForSeconds (1);
					camWait=0;
				}else
				{
					cameraPos++;
					camWait=1;
					yield return new WaitForSeconds (1);
					camWait=0;
				}
			}
			
			
			//NITRO ON
			if (touch.phase == TouchPhase.Began && nextButton.HitTest(touch.position) && !nitro && Inventory.inventoryArray[0]>0)
			{
				// Same rules as the X key: only when no boost is running and slot 0 holds at least
				// one item.
				audio.PlayOneShot(nitroSound);
				nitro = true;
				Inventory.inventoryArray[0]= Inventory.inventoryArray[0]-1;
			}
			
           
	i++; 
 }
            // Ends the coroutine one frame later; each FixedUpdate starts a fresh one.
            yield return null;
	
	}

	//Engine sound controller
	public virtual void EngineSound() {
		// Pitch rises linearly with speed: 0.5 at rest and 1.5 at the upgraded limit; 72 against a
		// limit of 160 gives 0.95.
		audio.pitch = currentSpeed/(topSpeed + topSpeedLvl*2)+0.5f;  
	}
	//wheel position controller
	public virtual void WheelPosition() {

        // Places each wheel mesh where its collider's tyre meets the ground, so the visible wheels
        // follow the suspension.
        RaycastHit hit = new RaycastHit();
        Vector3 tempCo = new Vector3();

        // Casts down the collider's own up axis as far as radius + suspensionDistance; on a hit,
        // the mesh centre sits one radius above the contact point.
        if (Physics.Raycast(wheelFL.transform.position, -wheelFL.transform.up, out hit, wheelFL.radius + wheelFL.suspensionDistance))
        {
            tempCo = hit.point + wheelFL.transform.up * wheelFL.radius;
        }
        else
        {
            // With no ground in range, the wheel hangs at full suspension extension below the
            // collider.
            tempCo = wheelFL.transform.position - wheelFL.transform.up * wheelFL.suspensionDistance;
        }

        wheelFLTrans.position = tempCo;

        //position front right wheel
        if (Physics.Raycast(wheelFR.transform.position, -wheelFR.transform.up, out hit, wheelFR.radius + wheelFR.suspensionDistance))
        {
            tempCo = hit.point + wheelFR.transform.up * wheelFR.radius;
        }
        else
        {
            tempCo = wheelFR.transform.position - wheelFR.transform.up * wheelFR.suspensionDistance;
        }

        wheelFRTrans.position = tempCo;


        //position rear left wheel
        if (Physics.Raycast(wheelRL.transform.position, -wheelRL.transform.up, out hit, wheelRL.radius + wheelRL.suspensionDistance))
        {
            tempCo = hit.point + wheelRL.transform.up * wheelRL.radius;
        }
        else
        {
            tempCo = wheelRL.transform.position - wheelRL.transform.up * wheelRL.suspensionDistance;
        }
        wheelRLTrans.position = tempCo;

        //position rear right wheel
        if (Physics.Raycast(wheelRR.transform.position, -wheelRR.transform.up, out hit, wheelRR.radius + wheelRR.suspensionDistance))
        {
            tempCo = hit.point + wheelRR.transform.up * wheelRR.radius;
        }
        else
        {
            tempCo = wheelRR.transform.position - wheelRR.transform.up * wheelRR.suspensionDistance;
        }

		wheelRRTrans.position = tempCo;
	}
}
