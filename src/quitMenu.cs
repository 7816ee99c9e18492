/*
 * Shows yes and no touch buttons side by side at mid-height, with yes at 65% of the width and no
 * at 35%; yes quits the application, no returns to MainMenu.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class quitMenu : MonoBehaviour {

	public GUIText yes;
	public GUIText no;
	
		//shows exit gui
	public virtual void Awake () {
		yes.pixelOffset = new Vector2(Screen.width * 0.65f, Screen.height/2);
		no.pixelOffset = new Vector2(Screen.width * 0.35f, Screen.height/2);
	}
	
	// Use this for initialization
	public virtual IEnumerator Start () {
	
	// Start only waits three seconds and then ends, and Update runs meanwhile, so the wait holds
	// nothing back.
	yield return new WaitForSeconds(3);
	}
	public virtual void Update () {
        foreach (Touch touch in Input.touches) { 
			if (touch.phase == TouchPhase.Began)
			{
				if( yes.HitTest(touch.position))
					Application.Quit();
			}
			
			if (touch.phase == TouchPhase.Began)
			{
				if( no.HitTest(touch.position))
					Application.LoadLevel("MainMenu");
			}
		}
	}		
	public virtual void Main() {}
}
