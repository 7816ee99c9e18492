/*
 * Drives an AI car along looping waypoints with wheel colliders and keeps race progress in static
 * fields owned by this class alone. FixedUpdate scores checkpoint and lap progress, steers toward
 * the current waypoint, changes torque and top speed by comparing its score with
 * CarControl.positionCounter, chooses a gear factor and drives the rear wheels. Update places and
 * spins the wheel meshes, sets the engine pitch and runs the nitro boost. Trigger zones start the
 * nitro and apply the brakes. GetWaypoints must run in Start before any FixedUpdate.
 */
using System;
using UnityEngine;

[Serializable]
public class AIScript2 : MonoBehaviour
{
    public int addCounter;
    public Transform[] checkPointArray;
    /// <summary>
    /// Shared by every instance and settable from outside; it indexes checkPointArray, and each
    /// change counts toward checkPointCounter.
    /// </summary>
    [NonSerialized]
    public static int currentCheckpoint;
    [NonSerialized]
    public static int currentLap;
    [NonSerialized]
    public static Vector3 startPos;
    public Type checkPointDistance = typeof(float);
    public float distance;
    public int checkPointCounter;
    private int tempCheck;
    /// <summary>
    /// Static score read with CarControl.positionCounter to choose this car's torque and top speed.
    /// </summary>
    [NonSerialized]
    public static float positionCounter;
    public float distanceFromPlayer;
    public GameObject waypointContainer;
    /// <summary>
    /// Route built in Start; currentWaypoint walks it and wraps back to zero.
    /// </summary>
    private UnityScript.Lang.Array waypoints;
    private int currentWaypoint;
    public float inputSteer;
    /// <summary>
    /// Never changed, so applied torque is not scaled by any input.
    /// </summary>
    private float inputTorque = 1f;
    public WheelCollider wheelFR;
    public WheelCollider wheelFL;
    public WheelCollider wheelRR;
    public WheelCollider wheelRL;
    public Transform wheelFRTrans;
    public Transform wheelFLTrans;
    public Transform wheelRRTrans;
    public Transform wheelRLTrans;
    public float lowestSteerAtSpeed = 50;
    public float lowSpeedSteerAngle = 40;
    public float highSpeedSteerAngle = 10;
    public float decelerationSpeed = 20;
    public float currentSpeed;
    public float topSpeed = 180;
    public float topSpeedDefault = 180;
    public float minTopSpeed = 120;
    public float maxTopSpeed = 200;
    public float torque = 65;
    public float maxTorque = 65;
    public float minTorque = 30;
    public float oveMaxTorque = 70;
    public float maxReverseSpeed = 100;
    public float maxBrakeTorque = 70;
    public float currentGear;
    public int gearRatio = 1;
    public Vector3 center;
    public Vector3 centerChange;
    public float nitroTime = 3;
    public bool nitro;
    public ParticleSystem nitroEmitter;
    public GameObject player;
    [NonSerialized]
    public static int[] ai2InventoryArray = new int[4];

    public virtual void Start()
    {
        addCounter = 1;
        currentLap = 0;
        currentCheckpoint = 0;
        centerChange = new Vector3(0, -0.7f, 0.3f);
        // The centre of mass moves 0.7 down and 0.3 forward from wherever it is now, so a repeated
        // Start would move it twice.
        transform.rigidbody.centerOfMass = transform.rigidbody.centerOfMass + centerChange;
        GetWaypoints();
        nitroEmitter.enableEmission = false;
        // FixedUpdate reads this player's position every step, so a Player-tagged object is
        // required.
        player = GameObject.FindGameObjectWithTag("Player");
    }

    public virtual void FixedUpdate()
    {
        distanceFromPlayer = Vector3.Distance(transform.position, player.transform.position);
        Transform checkpoint = checkPointArray[currentCheckpoint].transform;
        distance = Vector3.Distance(checkpoint.position, this.transform.position);
        // A step where the shared checkpoint index differs from the last one adds one count,
        // whichever car caused the change.
        if (currentCheckpoint != tempCheck)
        {
            checkPointCounter++;
        }
        tempCheck = currentCheckpoint;
        // Example: lap 2, 5 checkpoints, 10 units from the current one gives 100000 - 10 + 500000
        // + 200000000 = 200599990; laps outweigh checkpoints, and checkpoints outweigh distance.
        positionCounter = 100000 - distance + checkPointCounter * 100000 + currentLap * 100000000;
        NavigateTowardsWaypoint();
        this.center = rigidbody.centerOfMass;
        // With the defaults, speed 10 gives a factor of 0.2 and a steer limit of Lerp(40, 10, 0.2)
        // = 34 degrees; from speed 50 the limit stays 10.
        float speedFactor = rigidbody.velocity.magnitude / lowestSteerAtSpeed;
        float steerAngle = Mathf.Lerp(lowSpeedSteerAngle, highSpeedSteerAngle, speedFactor);
        wheelFR.steerAngle = steerAngle * inputSteer;
        wheelFL.steerAngle = steerAngle * inputSteer;
        // Rounded speed from rear-left wheel rpm; radius 0.5 and rpm 400 give 6 * 0.5 * 400 * 60 /
        // 1000 = 72.
        currentSpeed = 6 * wheelRL.radius * wheelRL.rpm * 60 / 1000;
        currentSpeed = Mathf.Round(currentSpeed);
        // Far from the player (over 50 units), a car ahead on score is slowed to minTorque and
        // minTopSpeed, and one behind or level is raised to oveMaxTorque and maxTopSpeed. Near the
        // player the defaults are restored.
        if (distanceFromPlayer > 50)
        {
            if (CarControl.positionCounter < positionCounter)
            {
                maxTorque = minTorque;
                topSpeed = minTopSpeed;
            }
            else
            {
                maxTorque = oveMaxTorque;
                topSpeed = maxTopSpeed;
            }
        }
        else
        {
            maxTorque = torque;
            topSpeed = topSpeedDefault;
        }
        // Bands: below 40 gives factor 1, 40 to 60 gives 0.65, 60 to 80 gives 0.55, 80 to 120
        // gives 0.47, and 120 up gives 0.44 only while under topSpeed; at 130 with maxTorque 70
        // that is 30.8 per rear wheel.
        if (currentSpeed >= 40)
        {
            if (currentSpeed >= 60)
            {
                if (currentSpeed >= 80)
                {
                    if (currentSpeed >= 120)
                    {
                        if (currentSpeed < topSpeed)
                        {
                            currentGear = 0.44f;
                        }
                    }
                    else
                    {
                        currentGear = 0.47f;
                    }
                }
                else
                {
                    currentGear = 0.55f;
                }
            }
            else
            {
                currentGear = 0.65f;
            }
        }
        else
        {
            currentGear = 1;
        }
        // At or past topSpeed, or at maxReverseSpeed in reverse, motor torque is zero and the car
        // coasts.
        if (currentSpeed >= topSpeed || currentSpeed <= -maxReverseSpeed)
        {
            wheelRR.motorTorque = 0;
            wheelRL.motorTorque = 0;
        }
        else
        {
            wheelRR.motorTorque = maxTorque * currentGear * inputTorque;
            wheelRL.motorTorque = maxTorque * currentGear * inputTorque;
        }
        // Releasing brakes at 120 or less means a brakeZone only slows the car while it is above
        // that speed.
        if (currentSpeed <= 120)
        {
            wheelRR.brakeTorque = 0;
            wheelRL.brakeTorque = 0;
        }
    }

    public virtual void Update()
    {
        bool go = true;
        // Turns per second (rpm / 60) times 360 times frame time is the rotation for this frame.
        wheelFLTrans.Rotate(wheelFL.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        wheelFRTrans.Rotate(wheelFR.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        wheelRRTrans.Rotate(wheelRR.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        wheelRLTrans.Rotate(wheelRL.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        // The y angle takes the steer angle minus the current z angle, and x and z are written
        // back from the read value.
        float frontLeftSteer = wheelFL.steerAngle - wheelFLTrans.localEulerAngles.z;
        Vector3 frontLeftAngles = wheelFLTrans.localEulerAngles;
        frontLeftAngles.y = frontLeftSteer;
        wheelFLTrans.localEulerAngles = frontLeftAngles;
        float frontRightSteer = wheelFR.steerAngle - wheelFRTrans.localEulerAngles.z;
        Vector3 frontRightAngles = wheelFRTrans.localEulerAngles;
        frontRightAngles.y = frontRightSteer;
        wheelFRTrans.localEulerAngles = frontRightAngles;
        WheelPosition();
        EngineSound();
        // A spent boost is turned off and refilled to 3 seconds before the boost block runs, so no
        // force is added on the frame it ends.
        if (nitroTime <= 0)
        {
            nitro = false;
            nitroEmitter.enableEmission = false;
            nitroTime = 3;
        }
        if (nitro == go)
        {
            nitroEmitter.enableEmission = true;
            nitroTime -= Time.deltaTime;
            // Boost force is added below 1.1 times topSpeed only, and once per rendered frame.
            if (currentSpeed < topSpeed * 1.1f)
            {
                transform.rigidbody.AddRelativeForce(0, 0, 10000);
            }
        }
    }

    public virtual void EngineSound()
    {
        // At rest the pitch is 0.7 and at topSpeed it is 1.7; 60 of 120 gives 1.2.
        this.audio.pitch = currentSpeed / topSpeed + 0.7f;
    }

    /// <summary>
    /// Each wheel mesh is put one radius above the ground hit found within radius plus suspension
    /// travel below its collider, or at full suspension length below the collider when nothing is
    /// hit.
    /// </summary>
    public virtual void WheelPosition()
    {
        RaycastHit raycastHit = default(RaycastHit);
        Vector3 wheelPos = default(Vector3);
        if (Physics.Raycast(wheelFL.transform.position, -wheelFL.transform.up, out raycastHit, wheelFL.radius + wheelFL.suspensionDistance))
        {
            wheelPos = raycastHit.point + wheelFL.transform.up * wheelFL.radius;
        }
        else
        {
            wheelPos = wheelFL.transform.position - wheelFL.transform.up * wheelFL.suspensionDistance;
        }
        wheelFLTrans.position = wheelPos;
        if (Physics.Raycast(wheelFR.transform.position, -wheelFR.transform.up, out raycastHit, wheelFR.radius + wheelFR.suspensionDistance))
        {
            wheelPos = raycastHit.point + wheelFR.transform.up * wheelFR.radius;
        }
        else
        {
            wheelPos = wheelFR.transform.position - wheelFR.transform.up * wheelFR.suspensionDistance;
        }
        wheelFRTrans.position = wheelPos;
        if (Physics.Raycast(wheelRL.transform.position, -wheelRL.transform.up, out raycastHit, wheelRL.radius + wheelRL.suspensionDistance))
        {
            wheelPos = raycastHit.point + wheelRL.transform.up * wheelRL.radius;
        }
        else
        {
            wheelPos = wheelRL.transform.position - wheelRL.transform.up * wheelRL.suspensionDistance;
        }
        wheelRLTrans.position = wheelPos;
        if (Physics.Raycast(wheelRR.transform.position, -wheelRR.transform.up, out raycastHit, wheelRR.radius + wheelRR.suspensionDistance))
        {
            wheelPos = raycastHit.point + wheelRR.transform.up * wheelRR.radius;
        }
        else
        {
            wheelPos = wheelRR.transform.position - wheelRR.transform.up * wheelRR.suspensionDistance;
        }
        wheelRRTrans.position = wheelPos;
    }

    public virtual void NavigateTowardsWaypoint()
    {
        // The car's own height replaces the waypoint's y, so steering is worked out in the
        // horizontal plane.
        Transform waypoint = (Transform)waypoints[currentWaypoint];
        Vector3 relativePosition = this.transform.InverseTransformPoint(waypoint.position.x, this.transform.position.y, waypoint.position.z);
        // Local sideways offset over distance, in -1..1; a point 5 left and 12 ahead gives -5 /
        // 13.
        inputSteer = relativePosition.x / relativePosition.magnitude;
        // Closer than 65 units moves on to the next waypoint, wrapping to the first after the
        // last.
        if (relativePosition.magnitude < 65)
        {
            currentWaypoint++;
            if (currentWaypoint >= waypoints.length)
            {
                currentWaypoint = 0;
            }
        }
    }

    public virtual void GetWaypoints()
    {
        // Nested children are included and the container itself is skipped; the order returned
        // becomes the driving order.
        Component[] children = waypointContainer.GetComponentsInChildren(typeof(Transform));
        waypoints = new UnityScript.Lang.Array();
        foreach (Transform child in children)
        {
            if (child != waypointContainer.transform)
            {
                // Assigning at index length appends to the array.
                waypoints[waypoints.length] = child;
            }
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // A boost that is already running is not restarted, so nitroTime keeps counting down.
        if (other.tag == "nitroZone" && !nitro)
        {
            nitro = true;
        }
        // Rear wheels get maxBrakeTorque, 70 by default here, until exit or until FixedUpdate sees
        // 120 or less.
        if (other.tag == "brakeZone")
        {
            wheelRR.brakeTorque = maxBrakeTorque;
            wheelRL.brakeTorque = maxBrakeTorque;
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (other.tag == "brakeZone")
        {
            wheelRR.brakeTorque = 0;
            wheelRL.brakeTorque = 0;
        }
    }

    public virtual void Main()
    {
    }
}
