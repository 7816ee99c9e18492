/*
 * Removes the click-sound object once destroyAfter seconds, 2 by default, have passed since it
 * began updating.
 */
using UnityEngine;

[System.Serializable]
public class buttonsound : MonoBehaviour {
	public float destroyAfter;
	private float timer;
	
	public buttonsound() {
		destroyAfter = 2;
	}

	public virtual void  Update () {
		timer=timer+Time.deltaTime;
		if(destroyAfter<=timer){
			Destroy(gameObject);
		}
	}

}
