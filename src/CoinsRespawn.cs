using UnityEngine;

public class CoinsRespawn : MonoBehaviour {
	
	public GameObject	coin;
	public bool			timerON;
	public float		timer;
	
	private	 object	newCoin;
	
	void	Start ()
	{
		newCoin	=	(GameObject)Instantiate(coin, transform.position, transform.rotation);	//  Instantiate  The Coin
	}
	
	
	void	Update ()
	{
		bool	ON = true;
		
		// The cast to GameObject makes this use Unity's overloaded ==, which treats a destroyed
		// object as null.
		if((GameObject)newCoin == null)										//  Activate The Timer When Ever The Coin Has Been Destroyed
		{
			
			timerON	=	true;
			
		}
//		If Timer is On Do The Following To Recreat The Coin
		if(timerON	==	ON)
			
		{
			
			timer	+=	Time.deltaTime;
		}
									
		// A new coin appears 5 scaled seconds after the old one is gone. The reset means only one
		// coin spawns per destruction.
		if(timer	>	5 )
		{
			
			timerON	=	false;						//  Deactivate the Condition
			timer	=	0;							//  Re-inizialize Timer
			
			newCoin	=	(GameObject)Instantiate(coin, transform.position, transform.rotation);	// Instantiate New Coin
			
			
		}
	}
	
}
