/*
 * Holds the rigidbody kinematic until a trigger from any object not named Terrain lets physics
 * move it.
 */
using UnityEngine;

[System.Serializable]
public class destroyableRigidbody : MonoBehaviour {

	
	// Use this for initialization
	public virtual void Awake () {
		gameObject.rigidbody.isKinematic = true;
	}
	public virtual void OnTriggerEnter (Collider other) {
        if( other.name != "Terrain")
		{gameObject.rigidbody.isKinematic=false;}
	}
	public virtual void Main() {}
}
