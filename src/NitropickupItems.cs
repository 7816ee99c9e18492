/*
 * Any collider that enters the trigger destroys the pickup; only a collider tagged PlayerColl also
 * adds one nitro to the shared inventory.
 */
using UnityEngine;

[System.Serializable]
public class NitropickupItems : MonoBehaviour
{
	public NitropickupItems()
	{
	}

	public virtual void  OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "PlayerColl")
		{
			Inventory.inventoryArray[0]++;
			Destroy(gameObject);
		}
		
		else
		{
			Destroy(gameObject);
		}
	}
}
