/*
 * Scrolls the intro lines down the screen on each GUI pass, fading each line by its height, and
 * restarts once off passes 1.2 screen heights.
 */
using UnityEngine;

public class Credits : MonoBehaviour {
	
	public	GUIStyle		Style;
	
	public	string[] 	intro;
	public	float		off;
	public int			speed;
	
	public 		Credits()
	{
		speed	=	100;
	}
	
	void	OnGUI () {
		
		Style.fontSize	=	Screen.width/30;						//  Dynamic FontSize
		
		off += Time.deltaTime * speed;
		for(int x=0; x<intro.Length; x++)
		{
			
			float y = intro.Length * - 20 + (x * 30 + off);
			
			// Alpha is 0 at the top and bottom screen edges and 1 at mid-screen.
			float fForY = 
			Mathf.Sin(y/Screen.height * 180 * Mathf.Deg2Rad);
			
			GUI.color = new Color(1, 1, 1, fForY);
			
			GUI.Label(new Rect(-Screen.width * 0.25f,  y, Screen.width, 20), intro[x], Style);
			GUI.color = new Color(1, 1, 1, 1);
			
			if(off >= Screen.height * 1.2f) off = -50;
		}
	}
}
