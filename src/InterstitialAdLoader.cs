/*
 * In Start, instantiates the InterstitialAd prefab only when no object tagged InterstitialAd
 * exists yet.
 */
using UnityEngine;

[System.Serializable]
public class InterstitialAdLoader : MonoBehaviour
{
	public GameObject InterstitialAd;
	public GameObject i;
	
	public InterstitialAdLoader()
	{
	}

	public virtual void  Start()
	{
		i = GameObject.FindGameObjectWithTag("InterstitialAd");
		if(!i)
			Instantiate(InterstitialAd, Vector3.zero, Quaternion.identity);
	}
}
