/*
 * Lays out and runs the title screen. Awake restores the two volumes from PlayerPrefs, using 0.8
 * when a key is missing, into static fields that the music scripts read. It then sizes and places
 * the texts and button textures using fontSize, which is derived from screen height. OnGUI draws
 * two sliders that write the volumes back to the statics and to PlayerPrefs on every pass. Update
 * plays a click when the SFX volume changes and handles touches on start, quit and two logos,
 * either loading a scene or opening a web page.
 */
using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour
{
	public GUIText startGame, quitGame, sfx, music;
	public GUITexture startButt, startButtD;
	public GUITexture quitButt, quitButtD;
	public float screenHeight, screenWidth;
	public float fontSize;
	public GUITexture logoD9, logoEvbenia;

	[System.NonSerialized]
	public static float sfxVolume = 1.0f;
	[System.NonSerialized]
	public static float musicVolume = 1.0f;
	
	public AudioClip click;
	public float temp;
	public GameObject clickSound;
	
	public MainMenu()
	{
	}
	
	public virtual void  Awake()
	{
		if(PlayerPrefs.HasKey("sfxV"))
			sfxVolume = PlayerPrefs.GetFloat("sfxV");
		else
			sfxVolume = 0.8f;
	
		if(PlayerPrefs.HasKey("musicV"))
			musicVolume = PlayerPrefs.GetFloat("musicV");
		else
			musicVolume = 0.8f;
		
		// temp keeps the last SFX value so Update can detect slider movement. It is set here so
		// that the loaded value does not count as a change.
		temp = sfxVolume;
	
		// The pressed-state textures start hidden and are swapped in when the matching element is
		// touched.
		startButtD.enabled = false;
		quitButtD.enabled = false;
	
		screenHeight = Screen.height;
		screenWidth = Screen.width;
		
		// fontSize is one twentieth of the screen height and is the unit for every size below. For
		// example, 800 px of height gives 40, so each button is 600 by 200 px.
		fontSize = screenHeight/20;
	
		startGame.fontSize = (int) (fontSize*1.5f);
		quitGame.fontSize = (int) (fontSize*1.5f);
		
		sfx.fontSize = (int) (fontSize*0.8f);
		music.fontSize = (int) (fontSize*0.8f);
	
		startGame.pixelOffset = new Vector2 (screenWidth-fontSize*7.5f, Screen.height*0.75f);
		quitGame.pixelOffset = new Vector2 (screenWidth-fontSize*7.5f, Screen.height*0.5f);
				
		// Buttons sit against the right edge. Their y of 0.75h - 2.5*fontSize and height of
		// 5*fontSize centre them on 75% and 50% of the height, matching the text offsets.
		startButt.pixelInset = new Rect(screenWidth-fontSize*15, screenHeight*0.75f-fontSize*2.5f, fontSize*15, fontSize*5);
		startButtD.pixelInset = new Rect(screenWidth-fontSize*15, screenHeight*0.75f-fontSize*2.5f, fontSize*15, fontSize*5);
		quitButt.pixelInset = new Rect(screenWidth-fontSize*15, screenHeight*0.5f-fontSize*2.5f, fontSize*15, fontSize*5);
		quitButtD.pixelInset = new Rect(screenWidth-fontSize*15, screenHeight*0.5f-fontSize*2.5f, fontSize*15, fontSize*5);
		
		logoD9.pixelInset = new Rect(fontSize*6, fontSize, fontSize*2, fontSize*2);
		logoEvbenia.pixelInset = new Rect(fontSize*9, fontSize, fontSize*2, fontSize*2);
	}
	
	public virtual void  Start()
	{
	}
	
	public virtual void  Update()
	{
		// Each frame in which the SFX slider value differs from temp spawns one click object,
		// which lets the player hear the new level.
		if(temp != sfxVolume)
		{
			Instantiate(clickSound, Vector3.zero, Quaternion.identity);
			temp = sfxVolume;
		}
		
		// Only touches in TouchPhase.Began count, so holding a finger down does not trigger an
		// element again.
		foreach (Touch i in Input.touches) 
		{		
			if ((i.phase == TouchPhase.Began && startGame.HitTest(i.position)) || 
				(i.phase == TouchPhase.Began && startButt.HitTest(i.position)))
			{		
				Instantiate(clickSound, Vector3.zero, Quaternion.identity);
				startButtD.enabled = true;
				startButt.enabled = false;
				Application.LoadLevel("Lobby");
			}
			
			if ((i.phase == TouchPhase.Began && quitGame.HitTest(i.position)) || 
				(i.phase == TouchPhase.Began && quitButt.HitTest(i.position)))
			{
				Instantiate(clickSound, Vector3.zero, Quaternion.identity);
				quitButtD.enabled = true;
				quitButt.enabled = false;
				Application.LoadLevel("Quit");
			}
			
			// Touching a logo opens an external page and stays on this scene.
			if (i.phase == TouchPhase.Began && logoD9.HitTest(i.position))
			{
				Instantiate(clickSound, Vector3.zero, Quaternion.identity);
				Application.OpenURL("http://studio.example");
			}
			
			if (i.phase == TouchPhase.Began && logoEvbenia.HitTest(i.position))
			{
				Instantiate(clickSound, Vector3.zero, Quaternion.identity);
				Application.OpenURL("https://www.facebook.com/examplemusic");
			}
		}
	}
	
	public virtual void  OnGUI()
	{
		sfxVolume = GUI.HorizontalScrollbar (new Rect(screenWidth*0.7f, screenHeight*0.7f, fontSize*6, fontSize*1.8f), sfxVolume, 0.1f, 0f, 1f);				
		musicVolume = GUI.HorizontalScrollbar (new Rect(screenWidth*0.7f, screenHeight*0.85f, fontSize*6, fontSize*1.8f), musicVolume, 0.1f, 0f, 1f);				
		
		// The values are saved on every GUI pass, so they persist without a separate save step.
		PlayerPrefs.SetFloat("sfxV", sfxVolume);
		PlayerPrefs.SetFloat("musicV", musicVolume);
	}
}
