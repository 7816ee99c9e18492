/*
 * Places three touch buttons at the horizontal centre of the screen, at a quarter, half and three
 * quarters of its height, and loads a scene when a new touch lands on one.
 */
using UnityEngine;

[System.Serializable]
public class leaveGame : MonoBehaviour {

	public GUIText leave;
	public GUIText restart;
	public GUIText back;
	
		//shows exit gui
	public virtual void Awake () {
		leave.pixelOffset = new Vector2(Screen.width/2, Screen.height * 0.25f);
		restart.pixelOffset = new Vector2(Screen.width/2, Screen.height * 0.5f);
		back.pixelOffset = new Vector2(Screen.width/2, Screen.height * 0.75f);
	}
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	public virtual void Update () {
        // Each touch that began this frame is tested; leave and back both go to MainMenu, and
        // restart loads Level plus the stored SelectedTrack, so 2 loads Level2.
        foreach (Touch touch in Input.touches) { 
			if (touch.phase == TouchPhase.Began)
			{
				if( leave.HitTest(touch.position))
					Application.LoadLevel("MainMenu");
			}
			
			if (touch.phase == TouchPhase.Began)
			{
				if( back.HitTest(touch.position))
					Application.LoadLevel("MainMenu");
				if( restart.HitTest(touch.position))
					Application.LoadLevel("Level" + PlayerPrefs.GetInt("SelectedTrack"));
			}
		}
	}
	public virtual void Main() {}
}
