/*
 * Keeps a nitro pickup at this spawner. When the spawned copy is gone, a timer runs, and once it
 * passes 5 seconds the timer resets and a new copy appears.
 */
using UnityEngine;

[System.Serializable]
public class NitroRespawn : MonoBehaviour
{
	public GameObject nitro;
	public bool timerON;
	public float timer;
	private object newNitro;
	
	public NitroRespawn()
	{
	}

	public virtual void  Start()
	{
		newNitro = (GameObject) Instantiate(nitro, transform.position, transform.rotation);
	}
	
	public virtual void  Update()
	{
		bool a = true;
	
		// newNitro is typed as object, so == compares references only. The Equals(null) call goes
		// through UnityEngine.Object's override and is true for a destroyed pickup.
		if (newNitro == null || newNitro.Equals(null))
			timerON = true;
		
		if (timerON == a)
			timer = timer + Time.deltaTime;
		
		if (timer > 5)
		{
			timerON = false;
			timer = 0;
			newNitro = (GameObject) Instantiate(nitro, transform.position, transform.rotation); 
		}
	}
}
