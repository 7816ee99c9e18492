/*
 * Fires one rocket from this transform when CarControl's fire flag is set, then blocks firing
 * while timer counts up to one second.
 */
using UnityEngine;

[System.Serializable]
public class weapon : MonoBehaviour {
    
    public Rigidbody rocket;
    public bool timerON;
    public float timer;
    
    public virtual void Update () {
        
        bool inputR = true;
        
        if(!timerON && CarControl.fireButtonPress == inputR)
        {
            timerON = true;
            
            Rigidbody rocketClone = null;
            rocketClone = (Rigidbody)Instantiate(rocket, transform.position, transform.rotation);
            // Each shot lowers Inventory.inventoryArray slot 1 by one.
            Inventory.inventoryArray[1] -=1;
        }
        
        if( timerON == inputR) { timer += Time.deltaTime;}
        
        // Reaching 1 second resets both fields, so holding fire shoots about once a second,
        // roughly every 60 frames at 60 fps.
        if(timer >= 1)
        {
            timerON = false;
            timer = 0;
        }
	}
	public virtual void Main() {}
}
