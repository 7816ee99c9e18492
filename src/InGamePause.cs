/*
 * Draws a pause overlay with IMGUI and keeps the control mode, sensitivity and volumes in step
 * with PlayerPrefs and with static fields on other classes. Start loads the saved values and reads
 * the current mode from CarControl.tiltBool. OnGUI applies the skin and calls thePauseMenu, whose
 * widgets change the fields. Update then pushes tiltBool and both volumes out to CarControl,
 * Musicvolume and SFXvolume. Resume disables this component, so the menu stops being drawn, and
 * sets Time.timeScale back to 1.
 */
using UnityEngine;

[System.Serializable]
public class InGamePause : MonoBehaviour
{
	public GUISkin newSkin;
	public int sensitivityX;
	
	public bool tiltBool;
	
	public int screenHeight;
	public int screenWidth;
	
	public int currentTrack;
	
	public string controlM;
	public float musicVolume;
	public float sfxVolume;
	
	public InGamePause()
	{
	}

	public virtual void  Start()
	{
		// Missing keys read as 0, so on a first run both volumes start at 0 until a slider is
		// moved.
		musicVolume = PlayerPrefs.GetFloat("musicV");
		sfxVolume = PlayerPrefs.GetFloat("sfxV");
		screenHeight = Screen.height;
		screenWidth = Screen.width;
	
		sensitivityX = PlayerPrefs.GetInt("Sensitivity");
		currentTrack = PlayerPrefs.GetInt("SelectedTrack");
	
		// CarControl.tiltBool is an int flag: 0 means touch steering and any other value means
		// tilt.
		if (CarControl.tiltBool == 0)
		{
			tiltBool = false;
			controlM = "TOUCH";
		}
		else
		{
			tiltBool = true;
			controlM = "TILT";
		}
	}
	
	public virtual void Update()
	{
		// This runs every frame, so a CONTROLS toggle in the menu reaches CarControl on the next
		// Update, and controlM supplies the label text shown in the menu.
		if (tiltBool == false)
		{
			controlM = "TOUCH";
			CarControl.tiltBool = 0;
		}
		else
		{
			controlM = "TILT";
			CarControl.tiltBool = 1;
		}
		
		Musicvolume.musicVolume = musicVolume;
		SFXvolume.sfxVolume = sfxVolume;
	}
	
	public virtual void  thePauseMenu()
	{
		bool a = true;
		
		// The group is centred horizontally, since its left edge is width/2 - 0.4*width =
		// 0.1*width. On an 800 px wide screen that gives x = 80 and a box 640 px wide, 50 px from
		// the top.
		GUI.BeginGroup(new Rect(screenWidth/2 - screenWidth*0.4f, 50, screenWidth*0.8f, screenHeight*0.8f));
		GUI.Box(new Rect(0,0, screenWidth*0.8f, screenHeight*0.8f), string.Empty);
		if (GUI.Button(new Rect(screenWidth*0.15f, screenHeight*0.02f, screenWidth*0.5f, screenHeight*0.13f), "Resume"))
		{
			((MonoBehaviour)gameObject.GetComponent(typeof (InGamePause))).enabled = false;
			// Every button that leaves the menu sets the time scale to 1 first, so the resumed
			// race or the next scene runs at normal speed.
			Time.timeScale = 1;
		}
		
		if (GUI.Button(new Rect(screenWidth*0.15f, screenHeight*0.17f, screenWidth*0.5f, screenHeight*0.13f), "Exit"))
		{
			// Coins are saved from the shared inventory array, so coins picked up during the race
			// are kept on exit.
			PlayerPrefs.SetInt("Coins",Inventory.inventoryArray[2]);
			
			Time.timeScale = 1;
			Application.LoadLevel("Lobby");
		}
		
		if (GUI.Button(new Rect(screenWidth*0.15f, screenHeight*0.32f, screenWidth*0.5f, screenHeight*0.13f), "Restart"))
		{
			Time.timeScale = 1;
			// Only track numbers 1 to 4 reload a scene; any other value makes this button only
			// reset the time scale.
			if (currentTrack == 1)
				Application.LoadLevel("Level1");
			else if (currentTrack == 2)
				Application.LoadLevel("Level2");
			else if (currentTrack == 3)
				Application.LoadLevel("Level3");
			else if (currentTrack == 4)
				Application.LoadLevel("Level4");
		}
		
		// This toggles tiltBool. The else-if compares with a, which is always true, so it acts as
		// a plain else.
		if (GUI.Button(new Rect(screenWidth*0.48f, screenHeight*0.62f, screenWidth*0.25f, screenHeight*0.08f), "CONTROLS"))
			if (tiltBool == false)
				tiltBool = true;
			else if (tiltBool == a)
				tiltBool = false;	
		
		GUI.Label(new Rect(screenWidth*0.55f, screenHeight*0.55f, screenWidth*0.1f, screenHeight*0.04f), controlM);
		
		GUI.Label(new Rect(screenWidth*0.15f, screenHeight*0.55f, screenWidth*0.25f, screenHeight*0.04f), "SENSITIVITY");
		// The scrollbar starts at sensitivityX, with thumb size 5 and a range of 10 to 50. The
		// result is cast to int, pushed to CarControl and saved on every GUI pass.
		sensitivityX = (int) GUI.HorizontalScrollbar(new Rect(screenWidth*0.15f, screenHeight*0.6f, screenWidth*0.24f, screenHeight*0.04f),sensitivityX, 5f,  10f, 50f);
		CarControl.sensitivity = sensitivityX;
		PlayerPrefs.SetInt("Sensitivity", sensitivityX);
		
		GUI.Label(new Rect(screenWidth*0.03f, screenHeight*0.1f, screenWidth*0.04f, screenHeight*0.04f), "SFX");
		GUI.Label(new Rect(screenWidth*0.71f, screenHeight*0.1f, screenWidth*0.065f, screenHeight*0.04f), "MUSIC");
		// These vertical bars have 1 at the top and 0 at the bottom, with thumb size 0.2.
		sfxVolume = GUI.VerticalScrollbar (new Rect(screenWidth*0.04f, screenHeight*0.18f, screenWidth*0.08f, screenHeight*0.25f), sfxVolume, 0.2f, 1f, 0);
				
		musicVolume = GUI.VerticalScrollbar (new Rect(screenWidth*0.73f, screenHeight*0.18f, screenWidth*0.08f, screenHeight*0.25f), musicVolume, 0.2f, 1f, 0);
			
		// These writes run on every OnGUI call while the menu is enabled, not only when a value
		// changes.
		PlayerPrefs.SetInt("Tilt", CarControl.tiltBool);
		PlayerPrefs.SetFloat("sfxV", sfxVolume);
		PlayerPrefs.SetFloat("musicV", musicVolume);
		GUI.EndGroup();
	}

	public virtual void  OnGUI()
	{
		GUI.skin = newSkin;
	    thePauseMenu();
	}
}
