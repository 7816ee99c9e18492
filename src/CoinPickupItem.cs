using UnityEngine;

public class CoinPickupItem : MonoBehaviour {
	
	void	OnTriggerEnter ( Collider other  )
	{
		if( other.gameObject.tag == "PlayerColl" ) 
		{
			// Each player pickup adds 50 to slot 2.
			Inventory.inventoryArray[2] = Inventory.inventoryArray[2]+50;

			Destroy (gameObject);												//  Destroy Item / Coin When Collected
			
		}
	
		else{
			// Any other collider also removes the coin without adding anything.
			Destroy (gameObject);												//  Destroy Item / Coin When Collided
		}
		
	}
	
}
