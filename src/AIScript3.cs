/*
 * Drives an AI race car around a looped chain of waypoints while scoring its race progress from
 * checkpoints and laps. Start shifts the centre of mass, collects the waypoints and finds the
 * player. FixedUpdate then steers toward the current waypoint, ranks the car through
 * positionCounter, sets torque and top speed from its distance to the player and its rank, and
 * applies drive torque through a simple gear table. Update handles the visuals and nitro, and the
 * trigger callbacks set the nitro and brake-zone flags that both loops read.
 */
using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class AIScript3 : MonoBehaviour
{
	public Transform[] checkPointArray;
	/// <summary>
	/// These static fields are shared by every instance of this class; FixedUpdate indexes
	/// checkPointArray with currentCheckpoint, so it must stay below the array's length.
	/// </summary>
	[NonSerialized]
	public static int currentCheckpoint;
	[NonSerialized]
	public static int currentLap;
	[NonSerialized]
	public static Vector3 startPos;
	public System.Type checkPointDistance = typeof(float);
	public float distance;
	/// <summary>
	/// Counts changes of currentCheckpoint, detected by comparing it with tempCheck from the
	/// previous physics step.
	/// </summary>
	public int checkPointCounter;
	private int tempCheck;
	[NonSerialized]
	public static float positionCounter;
	public float distanceFromPlayer;
	/// <summary>
	/// Runs 1, 2, 3 and back to 1 so that each lap's inventory change in FixedUpdate happens only
	/// once.
	/// </summary>
	public int addCounter;
	public GameObject waypointContainer;
	/// <summary>
	/// Filled by GetWaypoints; currentWaypoint indexes it and wraps back to 0 after the last entry.
	/// </summary>
	private UnityScript.Lang.Array waypoints;
	private int currentWaypoint;
	public float inputSteer;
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
	private bool inBrakeZone;
	public ParticleSystem nitroEmitter;
	public GameObject player;

	[NonSerialized]
	public static int[] ai3InventoryArray = new[] { 0, 0, 0, 0 };

	public virtual void Start()
	{
		// currentLap and currentCheckpoint are static, so each instance that starts resets them
		// for all instances.
		addCounter = 1;
		currentLap = 0;
		currentCheckpoint = 0;
		// The offset is added to the centre of mass the physics engine computed, lowering it by
		// 0.85 and moving it 0.7 forward.
		centerChange = new Vector3(0f, -0.85f, 0.7f);
		rigidbody.centerOfMass += centerChange;
		GetWaypoints();
		nitroEmitter.enableEmission = false;
		player = GameObject.FindGameObjectWithTag("Player");
	}

	public virtual void FixedUpdate()
	{
		distanceFromPlayer = Vector3.Distance(transform.position, player.transform.position);
		Transform curCheckPoint = checkPointArray[currentCheckpoint].transform;
		distance = Vector3.Distance(curCheckPoint.position, transform.position);
		if (currentCheckpoint != tempCheck) checkPointCounter++;
		tempCheck = currentCheckpoint;
		// Laps outweigh checkpoints and checkpoints outweigh distance, so a higher score means
		// further ahead; e.g. distance 20, checkPointCounter 3, currentLap 1 gives 99980 + 300000
		// + 100000000 = 100399980.
		positionCounter = 100000 - distance + checkPointCounter * 100000 + currentLap * 100000000;

		// Lap 1 replaces the inventory with four entries, and laps 2 and 3 each append four more,
		// giving 8 and then 12 entries.
		if (currentLap == 1 && addCounter == 1)
		{
			ai3InventoryArray = new[] { 2, 2, 1, 0 };
			addCounter = 2;
		}
		else if (currentLap == 2 && addCounter == 2)
		{
			addCounter = 3;
			ai3InventoryArray = ai3InventoryArray.Concat(new[] { 1, 1, 1, 0 }).ToArray();
		}
		else if (currentLap == 3 && addCounter == 3)
		{
			addCounter = 1;
			ai3InventoryArray = ai3InventoryArray.Concat(new[] { 2, 2, 1, 0 }).ToArray();
		}

		NavigateTowardsWaypoint();
		center = rigidbody.centerOfMass;
		// Mathf.Lerp clamps speedFactor to 0..1, so at 25 m/s the factor is 0.5 and the steer
		// angle is 25 degrees, and from 50 m/s on it stays at 10.
		var speedFactor = rigidbody.velocity.magnitude / lowestSteerAtSpeed;
		// This ensures the less responsive steering system when the vehicle is going fast..
		var currentSteerAngle = Mathf.Lerp(lowSpeedSteerAngle, highSpeedSteerAngle, speedFactor);
		// inputSteer from NavigateTowardsWaypoint lies between -1 and 1, so it scales the angle
		// toward the left or the right.
		wheelFR.steerAngle = currentSteerAngle * inputSteer;
		wheelFL.steerAngle = currentSteerAngle * inputSteer;
		// The speed is derived from the rear-left wheel spin; e.g. radius 0.4 and 500 rpm give 6 *
		// 0.4 * 500 * 60 / 1000 = 72.
		currentSpeed = (6 * wheelRL.radius * wheelRL.rpm * 60 / 1000);
		currentSpeed = Mathf.Round(currentSpeed);

		// When more than 50 units from the player, a car scoring above CarControl.positionCounter
		// is slowed and any other car gets extra torque and top speed; within 50 units the
		// defaults apply.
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
		// A brake zone overrides the rubber-band choice above.
		if (inBrakeZone) topSpeed = minTopSpeed;

		// Lower ratios at higher speeds reduce torque. If no branch matches, currentGear keeps its
		// last value, but that only happens at or above topSpeed, where the torque is zeroed
		// anyway.
		if (currentSpeed < 40) currentGear = 1f;
		else if (currentSpeed < 60) currentGear = 0.65f;
		else if (currentSpeed < 80) currentGear = 0.55f;
		else if (currentSpeed < 120) currentGear = 0.47f;
		else if (currentSpeed < topSpeed) currentGear = 0.44f;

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
	}

	public virtual void Update()
	{
		bool go = true;
		// rpm / 60 * 360 converts revolutions per minute into degrees per second, and
		// Time.deltaTime turns that into this frame's rotation.
		wheelFLTrans.Rotate(wheelFL.rpm / 60 * 360 * Time.deltaTime, 0, 0);
		wheelFRTrans.Rotate(wheelFR.rpm / 60 * 360 * Time.deltaTime, 0, 0);
		wheelRRTrans.Rotate(wheelRR.rpm / 60 * 360 * Time.deltaTime, 0, 0);
		wheelRLTrans.Rotate(wheelRL.rpm / 60 * 360 * Time.deltaTime, 0, 0);
		// Subtracting the mesh's z angle from the collider's steer angle yields the yaw written
		// into the mesh's y angle.
		float frontLeftSteer = wheelFL.steerAngle - wheelFLTrans.localEulerAngles.z;
		Vector3 frontLeftAngles = wheelFLTrans.localEulerAngles;
		frontLeftAngles.y = frontLeftSteer;
		wheelFLTrans.localEulerAngles = frontLeftAngles;
		float frontRightSteer = wheelFR.steerAngle - wheelFRTrans.localEulerAngles.z;
		Vector3 frontRightAngles = wheelFRTrans.localEulerAngles;
		frontRightAngles.y = frontRightSteer;
		wheelFRTrans.localEulerAngles = frontRightAngles;

		// Below 120 the rear brakes are released.
		if (currentSpeed < 120)
		{
			wheelRR.brakeTorque = 0;
			wheelRL.brakeTorque = 0;
		}

		WheelPosition();
		EngineSound();

		// The expiry check runs before the countdown, so nitro switches off on the frame after
		// nitroTime drops to zero, and nitroTime is reset to 3 for the next boost.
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

			// Pushes the body forward with 10000 units of force while speed is under 110% of
			// topSpeed; e.g. with topSpeed 180 the push stops at 198.
			if (currentSpeed < topSpeed * 1.1f)
				rigidbody.AddRelativeForce(0, 0, 40f * 250f);
		}
	}

	public virtual void EngineSound()
	{
		// e.g. 90 / 180 + 0.7 gives a pitch of 1.2.
		audio.pitch = currentSpeed / topSpeed + 0.7f;
	}

	public virtual void WheelPosition()
	{
		RaycastHit hit = default(RaycastHit);
		Vector3 wheelPos = default(Vector3);
		// Each wheel casts down by its radius plus suspension travel; on a hit the mesh centre
		// sits one radius above the ground, and otherwise it hangs at full suspension extension.
		if (Physics.Raycast(wheelFL.transform.position, -wheelFL.transform.up, out hit, wheelFL.radius + wheelFL.suspensionDistance))
		{
			wheelPos = hit.point + wheelFL.transform.up * wheelFL.radius;
		}
		else
		{
			wheelPos = wheelFL.transform.position - wheelFL.transform.up * wheelFL.suspensionDistance;
		}
		wheelFLTrans.position = wheelPos;

		if (Physics.Raycast(wheelFR.transform.position, -wheelFR.transform.up, out hit, wheelFR.radius + wheelFR.suspensionDistance))
		{
			wheelPos = hit.point + wheelFR.transform.up * wheelFR.radius;
		}
		else
		{
			wheelPos = wheelFR.transform.position - wheelFR.transform.up * wheelFR.suspensionDistance;
		}
		wheelFRTrans.position = wheelPos;

		if (Physics.Raycast(wheelRL.transform.position, -wheelRL.transform.up, out hit, wheelRL.radius + wheelRL.suspensionDistance))
		{
			wheelPos = hit.point + wheelRL.transform.up * wheelRL.radius;
		}
		else
		{
			wheelPos = wheelRL.transform.position - wheelRL.transform.up * wheelRL.suspensionDistance;
		}
		wheelRLTrans.position = wheelPos;

		if (Physics.Raycast(wheelRR.transform.position, -wheelRR.transform.up, out hit, wheelRR.radius + wheelRR.suspensionDistance))
		{
			wheelPos = hit.point + wheelRR.transform.up * wheelRR.radius;
		}
		else
		{
			wheelPos = wheelRR.transform.position - wheelRR.transform.up * wheelRR.suspensionDistance;
		}
		wheelRRTrans.position = wheelPos;
	}

	public virtual void NavigateTowardsWaypoint()
	{
		var waypoint = waypoints[currentWaypoint] as Transform;
		// The waypoint is projected to the car's own height, so height differences don't affect
		// steering or the arrival check.
		var relativeWaypointPosition = transform.InverseTransformPoint(
				waypoint.position.x,
				transform.position.y,
				waypoint.position.z
			);

		// Dividing the sideways offset by the distance gives a value from -1 (fully left) to 1
		// (fully right).
		inputSteer = relativeWaypointPosition.x / relativeWaypointPosition.magnitude;

		// Arriving within 35 units advances to the next waypoint, so GetWaypoints must have filled
		// the list before the first physics step.
		if (relativeWaypointPosition.magnitude < 35)
		{
			Debug.Log("enemy3 waypoint");
			currentWaypoint++;
			if (currentWaypoint >= waypoints.length) currentWaypoint = 0;
		}
	}

	public virtual void GetWaypoints()
	{
		// GetComponentsInChildren also returns the container's own Transform and nested
		// descendants, so the container is skipped below.
		Component[] waypointContainerTransforms = waypointContainer.GetComponentsInChildren(typeof(Transform));
		waypoints = new UnityScript.Lang.Array();
		foreach (Transform transformObj in waypointContainerTransforms)
		{
			if (transformObj != waypointContainer.transform)
			{
				// Writing at index length appends, keeping the hierarchy order.
				waypoints[waypoints.length] = transformObj;
			}
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// Entering a nitro zone while a boost is running does not restart it.
		if (other.tag == "nitroZone" && !nitro) nitro = true;
		if (other.tag == "brakeZone") inBrakeZone = true;
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.tag == "brakeZone") inBrakeZone = false;
	}

	public virtual void Main() {}
}
