/*
 * Anti-roll bar for one wheel pair: each physics step it compares how far each suspension is
 * extended and pushes the body so both sides even out.
 */
using UnityEngine;

[System.Serializable]
public class antiRollBars : MonoBehaviour {

	public WheelCollider WheelL;
	public WheelCollider WheelR;
	 
	public float AntiRoll;

	public antiRollBars() {

		AntiRoll = 5000.0f;
	}
	
	public virtual void FixedUpdate () {
		WheelHit hit;
		hit = new WheelHit();
		var travelL = 1.0f;
		var travelR = 1.0f;
		
		var groundedL = WheelL.GetGroundHit(out hit);
		if(groundedL){travelL = (-WheelL.transform.InverseTransformPoint(hit.point).y-WheelL.radius)/WheelL.suspensionDistance;}
		
		var groundedR = WheelR.GetGroundHit(out hit);
		if(groundedR){travelR = (-WheelR.transform.InverseTransformPoint(hit.point).y-WheelR.radius)/WheelR.suspensionDistance;}
		
		// An airborne wheel counts as fully extended (1.0). With travelL 0.3 and travelR 0.7, the
		// force is -2000, which lifts the compressed left side and pushes the right side down.
		var antiRollForce = (travelL-travelR)*AntiRoll;
		
		if(groundedL){rigidbody.AddForceAtPosition(WheelL.transform.up*-antiRollForce,WheelL.transform.position);}
		if(groundedR){rigidbody.AddForceAtPosition(WheelR.transform.up*antiRollForce,WheelR.transform.position);}
		
	}
}
