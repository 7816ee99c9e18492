/*
 * Keeps this music player alive across scene loads and sets its volume every frame from
 * MainMenu.musicVolume. It destroys the player once the scene named loading is active.
 */
using UnityEngine;

[System.Serializable]
public class MusicMenu : MonoBehaviour
{
	public AudioClip Level1Music;
	public AudioClip Level3Music;
	
	public MusicMenu()
	{
	}

	public virtual void  Start()
	{		
		DontDestroyOnLoad(gameObject);
	}
	
	public virtual void  Update()
	{
		 audio.volume = MainMenu.musicVolume;
		 
		if (Application.loadedLevelName == "loading")
			Destroy(gameObject);
	}
}
