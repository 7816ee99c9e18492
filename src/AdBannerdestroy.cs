/*
 * Keeps its object alive across scene loads until the scene named "loading" becomes active.
 */
using System;
using UnityEngine;

[Serializable]
public class AdBannerdestroy : MonoBehaviour
{
	public virtual void Start()
	{
		DontDestroyOnLoad(gameObject);
	}

	public virtual void Update()
	{
		if (Application.loadedLevelName == "loading") Destroy(gameObject);
	}

	public virtual void Main() {}
}
