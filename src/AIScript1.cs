/*
 * Drives an AI car around a looping chain of waypoints with wheel colliders, and tracks race
 * progress in static fields shared by every instance of this class. FixedUpdate scores progress
 * from checkpoint count, lap and distance to the current checkpoint. It then steers toward the
 * current waypoint, sets torque and top speed by comparison with the player's score, picks a gear
 * factor from speed and drives the rear wheels. Update spins and places the visible wheel meshes,
 * sets the engine pitch and runs the nitro boost that trigger zones switch on. Start must fill the
 * waypoints before FixedUpdate navigates.
 */
using System;
using UnityEngine;

[Serializable]
public class AIScript1 : MonoBehaviour
{
    public Transform[] checkPointArray;
    /// <summary>
    /// Static, so one value is shared by all instances and can be set from outside; FixedUpdate
    /// uses it as an index into checkPointArray and counts each change.
    /// </summary>
    [NonSerialized]
    public static int currentCheckpoint;
    [NonSerialized]
    public static int[] ai1InventoryArray = new int[4];
    [NonSerialized]
    public static int currentLap;
    [NonSerialized]
    public static Vector3 startPos;
    public Type checkPointDistance = typeof(float);
    public float distance;
    public int checkPointCounter;
    private int tempCheck;
    /// <summary>
    /// Static progress score rewritten every FixedUpdate; a higher value means further along the
    /// race.
    /// </summary>
    [NonSerialized]
    public static float positionCounter;
    public float distanceFromPlayer;
    public int addCounter;
    public GameObject waypointContainer;
    /// <summary>
    /// Filled by GetWaypoints in Start and indexed by currentWaypoint, which wraps to zero past the
    /// end.
    /// </summary>
    private UnityScript.Lang.Array waypoints;
    private int currentWaypoint;
    public float inputSteer;
    /// <summary>
    /// Private and never changed here, so whenever torque is applied the throttle is full.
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
    public float maxBrakeTorque = 20;
    public float currentGear;
    public int gearRatio = 1;
    public Vector3 center;
    public Vector3 centerChange;
    public float nitroTime = 3;
    public bool nitro;
    public ParticleSystem nitroEmitter;
    public GameObject player;

    public virtual void Start()
    {
        addCounter = 1;
        currentLap = 0;
        currentCheckpoint = 0;
        centerChange = new Vector3(0, -0.7f, 0.3f);
        // Adds centerChange to the current centre of mass, moving it down 0.7 and forward 0.3;
        // running Start again would shift it a second time.
        transform.rigidbody.centerOfMass = transform.rigidbody.centerOfMass + centerChange;
        GetWaypoints();
        nitroEmitter.enableEmission = false;
        // A Player-tagged object must exist, because FixedUpdate measures the distance to it on
        // every step.
        player = GameObject.FindGameObjectWithTag("Player");
    }

    public virtual void FixedUpdate()
    {
        distanceFromPlayer = Vector3.Distance(transform.position, player.transform.position);
        Transform checkpoint = checkPointArray[currentCheckpoint].transform;
        distance = Vector3.Distance(checkpoint.position, this.transform.position);
        // Counts changes of the shared static currentCheckpoint between physics steps, not
        // checkpoints reached by this car alone.
        if (currentCheckpoint != tempCheck)
        {
            checkPointCounter++;
        }
        tempCheck = currentCheckpoint;
        // Laps weigh 100000000, each counted checkpoint 100000, and nearness to the current
        // checkpoint adds up to 100000. Example: lap 1, 3 checkpoints, 40 units away gives 100000
        // - 40 + 300000 + 100000000 = 100399960.
        positionCounter = 100000 - distance + checkPointCounter * 100000 + currentLap * 100000000;
        NavigateTowardsWaypoint();
        this.center = rigidbody.centerOfMass;
        // Lerp clamps its factor to 0..1, so with the defaults the steer limit is 40 degrees at
        // rest, 25 at speed 25 and 10 from speed 50 up.
        float speedFactor = rigidbody.velocity.magnitude / lowestSteerAtSpeed;
        float steerAngle = Mathf.Lerp(lowSpeedSteerAngle, highSpeedSteerAngle, speedFactor);
        wheelFR.steerAngle = steerAngle * inputSteer;
        wheelFL.steerAngle = steerAngle * inputSteer;
        // Speed is estimated from rear-left wheel rpm and rounded; radius 0.4 and rpm 500 give 6 *
        // 0.4 * 500 * 60 / 1000 = 72.
        currentSpeed = 6 * wheelRL.radius * wheelRL.rpm * 60 / 1000;
        currentSpeed = Mathf.Round(currentSpeed);
        // Beyond 50 units from the player, a car whose score is ahead of
        // CarControl.positionCounter gets minTorque and minTopSpeed, and a car behind or level
        // gets oveMaxTorque and maxTopSpeed. Within 50 units the default torque and top speed
        // apply.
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
        // The gear factor drops as speed rises: 1 below 40, 0.65, then 0.55, 0.47 from 80, and
        // 0.44 from 120 only while under topSpeed; otherwise the previous value stays. Example: at
        // 90 with maxTorque 65 each rear wheel gets 65 * 0.47 = 30.55.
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
        // Cutting torque at topSpeed, or at maxReverseSpeed going backwards, lets the car coast
        // instead of accelerating past either limit.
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
        // Brakes from a brakeZone hold only while speed is above 120; at 120 or below they are
        // released here every step.
        if (currentSpeed <= 120)
        {
            wheelRR.brakeTorque = 0;
            wheelRL.brakeTorque = 0;
        }
    }

    public virtual void Update()
    {
        bool go = true;
        // rpm / 60 gives turns per second; times 360 degrees and the frame time, that is this
        // frame's spin.
        wheelFLTrans.Rotate(wheelFL.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        wheelFRTrans.Rotate(wheelFR.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        wheelRRTrans.Rotate(wheelRR.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        wheelRLTrans.Rotate(wheelRL.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        // Only the y angle is replaced: the mesh yaw becomes the collider steer angle minus its
        // current z angle, and the other angles are written back.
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
        // The expiry check runs before the boost, so a spent boost is switched off and nitroTime
        // is reset to 3 before any force is added this frame.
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
            // Force is added only below 110% of topSpeed, under 198 when topSpeed is 180, and it
            // is pushed once per rendered frame from Update.
            if (currentSpeed < topSpeed * 1.1f)
            {
                transform.rigidbody.AddRelativeForce(0, 0, 10000);
            }
        }
    }

    public virtual void EngineSound()
    {
        // Pitch rises linearly from 0.7 at rest to 1.7 at topSpeed; 90 of 180 gives 1.2.
        this.audio.pitch = currentSpeed / topSpeed + 0.7f;
    }

    /// <summary>
    /// For each wheel it casts down from the collider over radius plus suspension travel. On a hit
    /// the mesh sits one radius above the contact point; otherwise it hangs at full suspension
    /// length below the collider.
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
        // The target uses the waypoint's x and z at the car's own height, so height differences do
        // not enter the steering.
        Transform waypoint = (Transform)waypoints[currentWaypoint];
        Vector3 relativePosition = this.transform.InverseTransformPoint(waypoint.position.x, this.transform.position.y, waypoint.position.z);
        // Sideways offset over distance gives a value in -1..1; a waypoint 30 right and 40 ahead
        // gives 30 / 50 = 0.6.
        inputSteer = relativePosition.x / relativePosition.magnitude;
        // Within 65 units the next waypoint becomes the target, and after the last one it wraps to
        // the first, so the route loops.
        if (relativePosition.magnitude < 65)
        {
            Debug.Log("enemy1 waypoint");
            currentWaypoint++;
            if (currentWaypoint >= waypoints.length)
            {
                currentWaypoint = 0;
            }
        }
    }

    public virtual void GetWaypoints()
    {
        // GetComponentsInChildren returns nested children too, as well as the container's own
        // Transform, which is skipped; the returned order becomes the route order.
        Component[] children = waypointContainer.GetComponentsInChildren(typeof(Transform));
        waypoints = new UnityScript.Lang.Array();
        foreach (Transform child in children)
        {
            if (child != waypointContainer.transform)
            {
                // Writing at index length appends to the UnityScript array.
                waypoints[waypoints.length] = child;
            }
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // A nitroZone starts a boost only while none is running, so a second zone during a boost
        // does not refill nitroTime.
        if (other.tag == "nitroZone" && !nitro)
        {
            nitro = true;
        }
        // Only the rear wheels brake, and the brakes are released on exit or by FixedUpdate once
        // speed is 120 or below.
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
