/*
 * Keeps one rocket at this spawn point: after the spawned rocket is destroyed, a replacement
 * appears here five seconds later.
 */
using UnityEngine;

[System.Serializable]
public class RocketRespawn : MonoBehaviour {

	public GameObject rocket;
	public bool timerON;
	public float timer;
	private object newRocket;
	
	// Use this for initialization
	public virtual void Start () {
		newRocket = (GameObject)Instantiate (rocket, transform.position, transform.rotation);
	}
	
	// Update is called once per frame
	public virtual void  Update () {
        var boo = true;
		// Unity's equality makes a destroyed GameObject compare equal to null, which starts the
		// timer.
		if((GameObject)newRocket == null){timerON = true;}
		if(timerON==boo){timer=timer+Time.deltaTime;}
		if(timer>5){
			timerON=false;
			timer=0;
			newRocket = (GameObject)Instantiate (rocket, transform.position, transform.rotation);

		}
	}
}
