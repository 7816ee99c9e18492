using UnityEngine;

[System.Serializable]
public class destroyableRigidSleep : MonoBehaviour {

	
	/// <summary>
	/// Body starts asleep, so it stays still until a contact wakes it.
	/// </summary>
	public virtual void Awake () {
		
		//rigidbody is sleeping when traffic is not near
		gameObject.rigidbody.Sleep();
	
	}
	public virtual void Main() {}
}
