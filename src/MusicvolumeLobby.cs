/*
 * Keeps the lobby music player across scene loads with its own volume field, and destroys it in
 * the loading or Level3 scene.
 */
using UnityEngine;

[System.Serializable]
public class MusicvolumeLobby : MonoBehaviour
{
	public float musicVolume;
	public MusicvolumeLobby()
	{
	}

	public virtual void  Awake()
	{
		// The saved volume is read only when the object wakes in the Lobby; in MainMenu it follows
		// the slider's static instead.
		if (Application.loadedLevelName == "Lobby")
			musicVolume = PlayerPrefs.GetFloat("musicV");
	}
	
	public virtual void  Start()
	{
		DontDestroyOnLoad(gameObject);
	}

	public virtual void  Update()
	{
		if (Application.loadedLevelName == "loading" || Application.loadedLevelName == "Level3")
			Destroy(gameObject);
	
		if (Application.loadedLevelName == "MainMenu")	
			musicVolume = MainMenu.musicVolume;
	
		audio.volume = musicVolume;
	}
}
