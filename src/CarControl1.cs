/*
 * Drives the player's car: it turns keyboard, tilt and on-screen touch input into wheel-collider
 * steering, motor torque and braking. It also keeps the race score, the wrong-way warning and the
 * nitro boost, and lays out the touch GUI. Awake resets the lap and checkpoint statics, finds and
 * places the GUI elements, and reads the saved settings. Start reads the checkpoint list, respawn
 * points and the chosen car's upgrade levels. FixedUpdate starts the touch coroutine, then applies
 * physics every step, and Update moves the wheel meshes and sets the engine pitch. Several statics
 * (checkpoint, lap, camera, fire flag, score, tilt, sensitivity) are shared with other code, and
 * Inventory.inventoryArray holds nitro at index 0 and rockets at index 1.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CarControl1 : MonoBehaviour
{
	public Transform[] checkPointArray;
	/// <summary>
	/// Index into checkPointArray; FixedUpdate only reads it and counts each change, so it must
	/// stay within the array bounds.
	/// </summary>
	public static int currentCheckpoint;
	
	// Current Lap
	public static int currentLap;
	
	// Count position
	public static Vector3 startPos;
	public float distance = 0f;
	/// <summary>
	/// Despite the name, holds the previous step's positionCounter and not a distance.
	/// </summary>
	public float oldDistance = 0f;
	/// <summary>
	/// Wrong-way countdown in seconds. It is reset to 4 on every step that makes progress, so the
	/// warning appears after about 4 s without progress.
	/// </summary>
	public float timerW = 3f;
	public int wrong = 0;
	/// <summary>
	/// Remembers the accumulated touch-steering value, so each stationary touch on a steer button
	/// moves 0.1 further from it.
	/// </summary>
	public float axisHold = 0.0f;
	public AudioClip nitroSound;
	/// <summary>
	/// Cycles 0, 1, 2, 0 via the camera button.
	/// </summary>
	public static int cameraPos = 0;
	public static int nextWeapon = 0;
	public static bool fireButtonPress = false;
	public static bool empButtonPress = false;
	public int toggle = 0;
	public WheelCollider wheelFR;
	public WheelCollider wheelFL;
	public WheelCollider wheelRR;
	public WheelCollider wheelRL;
	public Transform wheelFRTrans= null;
	public Transform wheelFLTrans = null;
	public Transform wheelRRTrans = null;
	public Transform wheelRLTrans = null;
	/// <summary>
	/// Speed at which steering reaches highSpeedSteerAngle; Lerp clamps above it. At 25 the factor
	/// is 0.5 and the angle is 24 degrees.
	/// </summary>
	public float lowestSteerAtSpeed = 50f;
	public float lowSpeedSteerAngle = 40f;
	public float highSpeedSteerAngle = 8f;
	public float decelerationSpeed = 80f;
	public float currentSpeed = 0f;
	public float topSpeed = 0f;
	public float torque = 50f;
	public float maxTorque = 50f;
	public float minTorque = 25f;
	public float maxReverseSpeed = 50f;
	public float maxBrakeTorque = 150f;
	/// <summary>
	/// Torque multiplier chosen from speed bands in FixedUpdate.
	/// </summary>
	public float currentGear = 0f;
	private bool braked = false;
	private float mySidewayFriction;
	private float myForwardFriction; 
	private float slipSidewayFriction;
	private float slipForwardFriction;
	public Vector3 lastPosition = new Vector3();
	public float activeTorque = 0f;
	public float axisH = 0.0f;
	/// <summary>
	/// Throttle direction, +1 forward or -1 while the reverse button is held.
	/// </summary>
	public float axisV = 1f;
	public int gearRatio = 8;
	public GUITexture nextButton = null;
	public GUITexture fireButton = null;
	public GUITexture camButton = null;
	public GUITexture reverseButton = null;
	public GUITexture leftButton = null;
	public GUITexture rightButton = null;
	public GUITexture resetButton = null;
	public GUITexture wrongWay = null;
	public int screenHeight = 0;
	public int screenWidth= 0;
	public GUIText guiSpeed= null;
	public GUIText guiNitro= null;
	public GUIText guiRocket= null;
	public GUITexture iconRocket= null;
	public GUITexture iconEMP= null;
	public GUITexture iconNitro= null;
	public GUITexture iconMine= null;
	public bool next = false;
	public float nextTime = 0f;
	private Vector3 center;
	private Vector3 centerChange;
	/// <summary>
	/// Boost duration; the first burn lasts 3 s, and each later burn lasts 2 s because of the reset
	/// in FixedUpdate.
	/// </summary>
	public float nitroTime = 3f;
	public bool nitro = false;
	public ParticleSystem nitroEmitter;
	/// <summary>
	/// Race score: distance to the next checkpoint plus weighted checkpoint and lap counts; higher
	/// means further along.
	/// </summary>
	public static float positionCounter = 0;
	public int checkPointCounter = 0;
	/// <summary>
	/// Previous currentCheckpoint, used to detect a change.
	/// </summary>
	private int tempCheck;
	public GameObject[] respawns = null;
	/// <summary>
	/// Steering multiplier; saved values below 5 are replaced by 25.
	/// </summary>
	public static int sensitivity = 0;
	/// <summary>
	/// 1 selects accelerometer steering and hides the left/right buttons.
	/// </summary>
	public static int tiltBool = 0;
	/// <summary>
	/// 1 while the camera button is in its one-second cooldown.
	/// </summary>
	public int camWait;
	public int selectedCar = 0;
	/// <summary>
	/// Added directly to maxTorque; topSpeedLvl adds 2 per level to topSpeed.
	/// </summary>
	public int torqueLvl;
	public int topSpeedLvl;
	public int missleDet;
	public float fontSize;
	/// <summary>
	/// Sets the same defaults as the field initializers; Unity applies serialized inspector values
	/// after construction.
	/// </summary>
	public CarControl1()
	{
		timerW = 3f;
		lowestSteerAtSpeed = 50;
		lowSpeedSteerAngle = 40;
		highSpeedSteerAngle = 8;
		decelerationSpeed = 80;
		torque = 50;
		maxTorque = 50;
		minTorque = 25;
		maxReverseSpeed = 50;
		maxBrakeTorque = 150;
		axisV = 1;
		gearRatio = 8;
		nitroTime = 3;
	}
	
	public virtual void  Awake()
	{
		currentLap = 0;
		currentCheckpoint = 0;
		
		// Set the screen size and font size
		screenHeight = 480;
		screenWidth = 800;
		
		fontSize = screenHeight / 20;
		
		
		
		// UI
		fireButton = GameObject.Find("fireButton").guiTexture;
		nextButton = GameObject.Find("nitroButton").guiTexture;
		reverseButton = GameObject.Find("reverse").guiTexture;
		leftButton = GameObject.Find("left").guiTexture;
		rightButton = GameObject.Find("right").guiTexture;
		guiSpeed = GameObject.Find("guiSpeed").guiText;
		guiRocket = GameObject.Find("guiRocket").guiText;
		guiNitro = GameObject.Find("guiNitro").guiText;
		resetButton = GameObject.Find("reset").guiTexture;
		camButton = GameObject.Find("next").guiTexture;
		wrongWay = GameObject.Find("wrongWay").guiTexture;
		
		
		// Set UI position relative to device
		guiRocket.fontSize = (int)(fontSize * 1);
		guiNitro .fontSize = (int)(fontSize * 1);
		guiSpeed .fontSize = (int)(fontSize * 1.8f);
		
		fireButton.pixelInset = new Rect(screenWidth - (fontSize * 3.3f),		// x
			(fontSize * 5),		// y
			fontSize * 3, 			// width
			fontSize * 3);   		// height
		
		nextButton.pixelInset = new Rect(10,		// x
			(fontSize * 5),		// y
			fontSize * 3, 			// width
			fontSize * 3);  	 	// height
		
		reverseButton.pixelInset = new Rect(screenWidth - (fontSize * 8),		// x
			10,		// y
			fontSize * 3, 			// width
			fontSize * 3);   		// height
		
		leftButton.pixelInset = new Rect(10,		// x
			10,		// y
			fontSize * 3.5f, 			// width
			fontSize * 3.5f);   		// height
		
		rightButton.pixelInset = new Rect((screenWidth - (fontSize * 3.8f)),		// x
			10,		// y
			fontSize * 3.5f, 			// width
			fontSize * 3.5f);   		// height
		
		// Centred at x = 400, y = 480 - 60 = 420.
		guiSpeed.pixelOffset = new Vector2(screenWidth/2, screenHeight - (fontSize * 2.5f));
		
		guiNitro.pixelOffset = new Vector2(fontSize * 3, fontSize * 5);
		
		guiRocket.pixelOffset = new Vector2(screenWidth - (fontSize * 3), fontSize * 5);
		
		resetButton.pixelInset = new Rect(20,			// x
			screenHeight - (fontSize * 3),	// y
			fontSize * 3, 			// width
			fontSize * 3);   		// height
		
		camButton.pixelInset = new Rect(screenWidth - (fontSize * 3.3f),			// x
			screenHeight - (fontSize * 3),	// y
			fontSize * 3, 			// width
			fontSize * 2.6f);   		// height
		
		// x = 400 - 48 = 352, width 96, so it is centred horizontally.
		wrongWay.pixelInset = new Rect((screenWidth/2) - (fontSize * 2),	// x
			screenHeight - (fontSize * 5.6f),	// y
			(fontSize * 4), 			// width
			(fontSize *2));   		// height
		
		// GetInt returns 0 for a missing key, which the check below turns into 25.
		sensitivity = PlayerPrefs.GetInt("Sensitivity");
		if(sensitivity<5)
			sensitivity = 25;
		selectedCar = PlayerPrefs.GetInt ("Car");
		tiltBool = PlayerPrefs.GetInt ("Tilt");
		wrongWay.enabled = false;
	}
	
	public virtual void  Start()
	{
		checkPointArray = GameObject.Find("CheckpointArray").GetComponent<CheckpointCounterOnPlayer>().checkPointArray;
		
		axisV = 1;
		// Respawn points are collected once, so points added later are not used by reset.
		this.respawns = GameObject.FindGameObjectsWithTag("Respawn");
		startPos = transform.position;
		nitroEmitter.enableEmission = false;
		// Moves the rigidbody's local centre of mass down 0.7 and forward 0.4.
		centerChange = new Vector3(0, -0.7f,  0.4f);
		GetComponent<Rigidbody>().centerOfMass = GetComponent<Rigidbody>().centerOfMass + centerChange;

		// Any other car number leaves the levels at 0, giving stock torque and top speed.
		if(this.selectedCar == 1){
			this.torqueLvl = PlayerPrefs.GetInt("Car1torL");
			this.topSpeedLvl = PlayerPrefs.GetInt ("Car1topSL");
			this.missleDet = PlayerPrefs.GetInt ("MissleDet1");
		}else if(this.selectedCar == 2){
			this.torqueLvl = PlayerPrefs.GetInt("Car2torL");
			this.topSpeedLvl = PlayerPrefs.GetInt ("Car2topSL");
			this.missleDet = PlayerPrefs.GetInt ("MissleDet2");
		}else if(this.selectedCar == 3){
			this.torqueLvl = PlayerPrefs.GetInt("Car3torL");
			this.topSpeedLvl = PlayerPrefs.GetInt ("Car3topSL");
			this.missleDet = PlayerPrefs.GetInt ("MissleDet3");
		}
	}
	
	public virtual void  FixedUpdate()
	{
		bool by = true;
		// Set UI
		guiNitro.text = (Inventory.inventoryArray[0]).ToString();
		guiRocket.text = (Inventory.inventoryArray[1]).ToString();
		// With tilt off, axisH comes only from the touch coroutine.
		if(tiltBool == 1){
			leftButton.enabled = false;
			rightButton.enabled = false;
			this.axisH = Input.acceleration.x;
		}else{
			leftButton.enabled = true;
			rightButton.enabled = true;
		}
	
		// Check for how far its left to next checkpoint
		var target= this.checkPointArray[currentCheckpoint];
		distance = Vector3.Distance(target.transform.position, transform.position);
		if(currentCheckpoint != tempCheck)
			this.checkPointCounter++;
		tempCheck = currentCheckpoint;
		// Each checkpoint change adds 100000 and each lap adds 100000000. Lap 1, counter 3 and
		// distance 40 give 99960 + 300000 + 100000000 = 100299960.
		positionCounter = (100000 - distance) + (this.checkPointCounter * 100000) + (currentLap*100000000);

		// Get the current centre of mass.
		center = GetComponent<Rigidbody>().centerOfMass;
		// Carry out the coroutine to operate the on-screen touch buttons.
		StartCoroutine_Auto(this.TouchControler());

		// Simple wrong way Checker
		if(wrong == 1)
			timerW = timerW-Time.deltaTime;
		// Uses the wrong flag from the previous step, because wrong is only recomputed below.
		if(wrong == 0){
			this.wrongWay.enabled = false;
			timerW = 4f;
		}
		if(timerW<0)
			this.wrongWay.enabled = true;

		// Standing still also counts as wrong, since an unchanged score satisfies <=.
		if(positionCounter <= oldDistance)
			wrong = 1;
		else
			wrong =0;
		oldDistance = positionCounter;
		/////////////////////////////////////
		
		// Calculate both the low and high speed steer angles based on the car's speed, so we can linearly interpolate between them smoothly.
		var speedFactor= GetComponent<Rigidbody>().velocity.magnitude/this.lowestSteerAtSpeed;
		// Lerp clamps speedFactor to 0..1, so the angle ranges from 40 down to 8.
		var currentSteerAngle= Mathf.Lerp(this.lowSpeedSteerAngle, this.highSpeedSteerAngle, speedFactor);
		// Turn the wheels proportionally to the user's horizontal controller input, which for a gamepad would be how far the stick is being pushed.
		this.wheelFR.steerAngle = currentSteerAngle * (axisH + Input.GetAxis("Horizontal")) * (sensitivity*Time.deltaTime);
		this.wheelFL.steerAngle = currentSteerAngle * (axisH + Input.GetAxis("Horizontal")) * (sensitivity*Time.deltaTime);
		
		// Get the speed on kmph with wheel radius and rotation per seccond
		this.currentSpeed = ((6 * wheelRL.radius * this.wheelRL.rpm) * 60) / 1000;
		// Round it and convert it to int
		this.currentSpeed = Mathf.Round(this.currentSpeed);		
		var speedForUI= (int)this.currentSpeed;
		guiSpeed.text = speedForUI.ToString() + "";
		
		// Set color for buttons
		if((Inventory.inventoryArray[0])>0)	// Nitro
			this.nextButton.color = Color.green;
		else
			this.nextButton.color = Color.white;
		if(Inventory.inventoryArray[1]>0)	// Ammo
			fireButton.color = Color.green;
		else
			fireButton.color = Color.white;
		
		
		//////////////////////// Nitro ///////////////////////////

		if(nitroTime <= 0)
		{
			// Ends the burn once its time has run out and rearms nitroTime for the next use.
			this.nitro = false;
			this.nitroEmitter.enableEmission = false;
			nitroTime = 2;
		}
		/////////////////////////////////////////////////////////
		if(this.nitro == by)
		{
			this.nitroEmitter.enableEmission = true;
			nitroTime = nitroTime - Time.deltaTime;
			// Forward force is only added below 1.1 times the upgraded top speed.
			if(currentSpeed < ((this.topSpeed + (this.topSpeedLvl*2)) * 1.1f))
				GetComponent<Rigidbody>().AddRelativeForce(0, 0, 15000);
		}

		// While next is true it lasts 0.5 s, because nextTime falls from 1 at double rate.
		if(nextTime <= 0){
			next = false;
			nextTime = 1;
		}
		if(next == true){
			nextTime = nextTime - (Time.deltaTime * 2);
		}
		///////////////// Torque and power system ////////
			
		// Change torque or power of the car depending on the current speed
		if(currentSpeed < 40)
			currentGear =1;
		else if(currentSpeed < 60)
			currentGear =0.65f;
		else if(currentSpeed < 80)
			currentGear =0.55f;
		else if(currentSpeed < 120)
			currentGear =0.5f;
		else if(currentSpeed < (this.topSpeed + (this.topSpeedLvl*2)) )
			currentGear =0.48f;

		////////////////// KEYBOARD //////////////////////////
		if(Input.GetKeyDown(KeyCode.Z))
			fireButtonPress = true;
		else
			fireButtonPress = false;
			
		// Consumes one nitro only when none is burning; this is the same rule as the touch button.
		if(this.nitro == false && Input.GetKey(KeyCode.X) && Inventory.inventoryArray[0]>0)
		{
			GetComponent<AudioSource>().PlayOneShot(this.nitroSound);
			this.nitro = true;
			Inventory.inventoryArray[0] = Inventory.inventoryArray[0] - 1;
		}

		///////////// Rear Wheel Drive ///////////
		if(currentSpeed < (this.topSpeed + (this.topSpeedLvl*2)) && currentSpeed > -maxReverseSpeed)
		{
			// maxTorque 50 plus level 2, times gear 0.65, gives 33.8, negated in reverse.
			this.wheelRR.motorTorque = ((maxTorque + this.torqueLvl) * currentGear) * axisV;
			this.wheelRL.motorTorque = ((maxTorque + this.torqueLvl) * currentGear) * axisV;
		}
		else
		{
			this.wheelRR.motorTorque=0f;
			this.wheelRL.motorTorque=0f;
		}

		// Change rear wheels friction to break with current speed and brake
		if(axisV<0 && this.currentSpeed>0){
			this.wheelRR.brakeTorque = maxBrakeTorque;
			this.wheelRL.brakeTorque = maxBrakeTorque;
		}
		else if(axisV>0 && this.currentSpeed<0){
			this.wheelRR.brakeTorque = maxBrakeTorque;
			this.wheelRL.brakeTorque = maxBrakeTorque;
		}
		else{
			this.wheelRR.brakeTorque=0f;
			this.wheelRL.brakeTorque=0f;
		}
	}
	
	public virtual void  Update()
	{
		// Update the model's wheel transform components with their respective colliders. 
		this.wheelFLTrans.Rotate((this.wheelFL.rpm / 60) * 360 * Time.deltaTime, 0, 0);
		this.wheelFRTrans.Rotate((this.wheelFR.rpm / 60) * 360 * Time.deltaTime, 0, 0);
		this.wheelRRTrans.Rotate((this.wheelRR.rpm / 60) * 360 * Time.deltaTime, 0, 0);
		this.wheelRLTrans.Rotate((this.wheelRL.rpm / 60) * 360 * Time.deltaTime, 0, 0);

		// Steer the steering wheels in accordance with their joint's localEuler.
		float frontLeftSteer= this.wheelFL.steerAngle - this.wheelFLTrans.localEulerAngles.z;
		var frontLeftAngles= this.wheelFLTrans.localEulerAngles;
		frontLeftAngles.y = frontLeftSteer;
		this.wheelFLTrans.localEulerAngles = frontLeftAngles;
		float frontRightSteer= this.wheelFR.steerAngle - this.wheelFRTrans.localEulerAngles.z;
		var frontRightAngles= this.wheelFRTrans.localEulerAngles;
		frontRightAngles.y = frontRightSteer;
		this.wheelFRTrans.localEulerAngles = frontRightAngles;
		
		
		// Runs after the spin so the mesh is repositioned on its already-rotated state.
		this.WheelPosition();
		this.EngineSound();
	}

	//Touch screen controls
	public virtual IEnumerator TouchControler()
	{
		Touch[] touches= Input.touches;
		// Each touch overwrites axisV, axisH and fireButtonPress, so the last touch in the list
		// decides. With no touches, axisV and axisH keep their previous values.
		for(var i= 0; i < touches.Length; i++)
		{
			Touch touch = touches[i];
			if (touch.phase == TouchPhase.Stationary && this.reverseButton.HitTest(touch.position))
				this.axisV = -1;
			else
				this.axisV = 1;
			
			if (CarControl1.tiltBool == 0){
				if (touch.phase == TouchPhase.Stationary){
					if (this.leftButton.HitTest(touch.position)){
						// Each stationary step on the left button subtracts 0.1 from the held
						// value; five steps give -0.5.
						this.axisH = this.axisHold - 0.1f;
						this.axisHold = this.axisH;
					}
					else if (this.rightButton.HitTest(touch.position)){
						this.axisH = this.axisHold + 0.1f;
						this.axisHold = this.axisH;
					}
					else
						this.axisH = 0;
				}
				else
					this.axisH = 0;
			}
			
			// Moves the car to the nearest respawn point by a linear search. Each respawn object
			// needs a Rigidbody for its rotation to be copied.
			if ((((touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved) && this.resetButton.HitTest(touch.position)) && this.respawns.Length > 0)){
				var nearResp= this.respawns[0];
				var nearDistance= Vector3.Distance(transform.position,this.respawns[0].transform.position);
				for (var j= 0; j < this.respawns.Length; j++)
				{
					var candidateDistance= Vector3.Distance(transform.position,this.respawns[j].transform.position);
					if (candidateDistance<nearDistance)
					{
						nearResp = this.respawns[j];
						nearDistance = candidateDistance;
					}
				}
				transform.position = nearResp.transform.position;
				// Clear any current directional velocities so we dont respawn and fly off again
				GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
				// Just in case we are in a corner, orient the respawn to the points orientation
				transform.GetComponent<Rigidbody>().rotation = nearResp.GetComponent<Rigidbody>().rotation;
				// Stop all spin since we are going to respawn and dont need to keep spinning if we already were
				transform.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			}
			
			if (touch.phase == TouchPhase.Began && this.fireButton.HitTest (touch.position))
				CarControl1.fireButtonPress = true;
			else
				CarControl1.fireButtonPress = false;

			// Suspending on the yield delays the rest of this instance, including the nitro check,
			// by one second; camWait blocks the other instances meanwhile.
			if ((((touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary) && this.camButton.HitTest(touch.position))) && this.camWait == 0)
			{
				if ((CarControl1.cameraPos == 2))
				{
					CarControl1.cameraPos = 0;
					this.camWait = 1;
					yield return new WaitForSeconds(1);
					this.camWait = 0;
				}
				else
				{
					CarControl1.cameraPos += 1;
					this.camWait = 1;
					yield return new WaitForSeconds(1);
					this.camWait = 0;
				}
			};
			if (((((touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved) && this.nextButton.HitTest(touch.position)) && this.nitro == false) && Inventory.inventoryArray[0]>0))
			{
				GetComponent<AudioSource>().PlayOneShot(this.nitroSound);
				this.nitro = true;
				Inventory.inventoryArray[0] = (Inventory.inventoryArray[0] - 1);
			};
		}
		// Ends the coroutine on the next frame.
		yield return null;
	}

	// Engine sound
	public virtual void  EngineSound()
	{
		// Pitch is 0.5 at rest and 1.0 at half the upgraded top speed; 60 of 120 gives 1.0.
		GetComponent<AudioSource>().pitch = (currentSpeed / (topSpeed + (this.topSpeedLvl*2))) + 0.5f;
	}

	public virtual void  WheelPosition()
	{
		RaycastHit hit= new RaycastHit();
		// Determine the position and rotation of the model's wheel using the collider approximations.
		Vector3 wheelPos;
		// Casts down by radius plus suspension travel. On a hit the wheel centre sits one radius
		// above the ground; otherwise the suspension is drawn fully extended.
		if (Physics.Raycast(wheelFL.transform.position, -wheelFL.transform.up, out hit, wheelFL.radius + wheelFL.suspensionDistance))
			wheelPos = hit.point + (wheelFL.transform.up * wheelFL.radius);
		else
			wheelPos = wheelFL.transform.position - (wheelFL.transform.up * wheelFL.suspensionDistance);
		this.wheelFLTrans.position = wheelPos;
		if (Physics.Raycast(wheelFR.transform.position, -wheelFR.transform.up, out hit, wheelFR.radius + wheelFR.suspensionDistance))
			wheelPos = hit.point + (wheelFR.transform.up * wheelFR.radius);
		else
			wheelPos = wheelFR.transform.position - (wheelFR.transform.up * wheelFR.suspensionDistance);
		this.wheelFRTrans.position = wheelPos;
		if (Physics.Raycast(wheelRL.transform.position, -wheelRL.transform.up, out hit, wheelRL.radius + wheelRL.suspensionDistance))
			wheelPos = hit.point + (wheelRL.transform.up * wheelRL.radius);
		else
			wheelPos =wheelRL.transform.position - (wheelRL.transform.up * wheelRL.suspensionDistance);
		this.wheelRLTrans.position = wheelPos;
		if (Physics.Raycast(wheelRR.transform.position, -wheelRR.transform.up, out hit, wheelRR.radius + wheelRR.suspensionDistance))
			wheelPos = hit.point + (wheelRR.transform.up * wheelRR.radius);
		else
			wheelPos = wheelRR.transform.position - (wheelRR.transform.up * wheelRR.suspensionDistance);
		this.wheelRRTrans.position = wheelPos;
	}
	public virtual void  Main()
	{
	}
}
