/*
 * Steers a rocket at the object tagged Player: each frame it moves forward along its own facing
 * and turns part of the way toward the target, so it curves in rather than snapping.
 */
using UnityEngine;

[System.Serializable]
public class RocketMovementEnemy : MonoBehaviour {

	public float velosityPower=100;
	public float damping=2;
	public GameObject target;
	public float distance1;
	public float distance2;
	public float distance3;
	public float startX;
	public float playerPos;
	public float enemy1Pos;
	public float enemy2Pos;
	public float enemy3Pos;
	public int targetNum;
	
	// Use this for initialization
	public virtual void Start () {
		target = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	public virtual void Update () {

		transform.Translate(Vector3.forward * velosityPower*Time.deltaTime);
		var rotation = Quaternion.LookRotation(target.transform.position-transform.position);
		// The turn is eased by deltaTime*damping; with damping 2 at 50 fps it covers about 4% of
		// the remaining angle per frame.
		transform.rotation = Quaternion.Slerp(transform.rotation,rotation,Time.deltaTime*damping);
	}
}
