/*
 * Awake loads a static volume from PlayerPrefs. The pause menu writes to that static, and Update
 * applies it to the attached AudioSource every frame.
 */
using UnityEngine;

[System.Serializable]
public class Musicvolume : MonoBehaviour
{
	[System.NonSerialized]
	public static float musicVolume;

	public Musicvolume()
	{
	}
	
	public virtual void  Awake()
	{
		musicVolume = PlayerPrefs.GetFloat("musicV");
		audio.volume = musicVolume;
	}
	
	public virtual void  Update()
	{
		audio.volume = musicVolume;
	}
}
