/*
 * Creates the BannerAd prefab at the origin only when no object tagged "BannerAd" exists, so it
 * never spawns a duplicate.
 */
using System;
using UnityEngine;

[Serializable]
public class AdbannerLoader : MonoBehaviour
{
	public GameObject BannerAd;
	public GameObject adB;

	public virtual void Start()
	{
		adB = GameObject.FindGameObjectWithTag("BannerAd");
		if (!adB) Instantiate(BannerAd, Vector3.zero, Quaternion.identity);
	}

	public virtual void Main() {}
}
