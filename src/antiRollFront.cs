/*
 * Levels body roll across the front wheel pair by applying opposite vertical forces at each
 * grounded wheel, scaled by the gap in suspension extension.
 */
using UnityEngine;

[System.Serializable]
public class antiRollFront : MonoBehaviour {
	
	public WheelCollider WheelL;
	public WheelCollider WheelR;
	 
	public float AntiRoll;
	
	public antiRollFront() {
		AntiRoll = 5000.0f;
	}
	public virtual void FixedUpdate () {
		WheelHit hit;
		hit = new WheelHit();
		var travelL = 1.0f;
		var travelR = 1.0f;
		
		var groundedL = WheelL.GetGroundHit(out hit);
		// Travel runs from 0 when fully compressed to 1 when fully extended, measured from the hit
		// point below the wheel centre minus the radius.
		if(groundedL){travelL = (-WheelL.transform.InverseTransformPoint(hit.point).y-WheelL.radius)/WheelL.suspensionDistance;}
		
		var groundedR = WheelR.GetGroundHit(out hit);
		if(groundedR){travelR = (-WheelR.transform.InverseTransformPoint(hit.point).y-WheelR.radius)/WheelR.suspensionDistance;}
		
		// With AntiRoll 5000, a travel gap of 0.2 gives 1000 units of force on each grounded
		// wheel, pointing in opposite directions.
		var antiRollForce = (travelL-travelR)*AntiRoll;
		
		if(groundedL){rigidbody.AddForceAtPosition(WheelL.transform.up*-antiRollForce,WheelL.transform.position);}
		if(groundedR){rigidbody.AddForceAtPosition(WheelR.transform.up*antiRollForce,WheelR.transform.position);}
		
	}

}
