/*
 * Loads the sfxV preference into the shared static sfxVolume and reapplies it to this object's
 * audio every frame.
 */
using UnityEngine;

[System.Serializable]
public class SFXvolume : MonoBehaviour {
	
	[System.NonSerialized]
	public static float sfxVolume;
	
	public virtual void Awake () {
			sfxVolume=PlayerPrefs.GetFloat("sfxV");	
			audio.volume=sfxVolume;
	}

	public virtual void  Update () {
		audio.volume=sfxVolume;
	}
}
