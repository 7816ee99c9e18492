/*
 * Any trigger contact destroys the pickup, and only a PlayerColl-tagged collider also adds one to
 * inventory slot 1.
 */
using UnityEngine;

[System.Serializable]
public class RocketPickupItem : MonoBehaviour {

	public virtual void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag =="PlayerColl"){
		Inventory.inventoryArray[1]=Inventory.inventoryArray[1]+1	;
        Destroy(gameObject);	
		}else{
			Destroy(gameObject);	
		}
	}
}
