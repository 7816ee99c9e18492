using UnityEngine;

public class FPS : MonoBehaviour {
	
	public	float			updateInterval;
	
	private	float accum;																//  Accumulation to Frames Per Second
	private	int	frames ;																//  Actual Number Of Frames
	private	float timeleft;																//  Time That is Left
	
	public	GUIText 		fpstext;

	public 		FPS()
	{
	    updateInterval = 0.5f;
	}
	
	void	Start ()
	{
		timeleft = updateInterval;
	}
	
	
	void	Update ()
	{
		if( Time.deltaTime == 0 )													//  Paused: no frame to count
			return;
		
		timeleft -= Time.deltaTime;													//  Time Left
		
		// timeScale/deltaTime is this frame's rate. It is summed here and averaged over the
		// interval.
		accum += Time.timeScale/Time.deltaTime;										//  Seconds
		
		
		++frames;

		if( timeleft <= 0.0 )														// Update FPS  
		{
			// For example, 30 frames at 0.0166 s sum to about 1807, and 1807/30 shows "60.24".
			fpstext.text = "" + (accum/frames).ToString("f2");						//  FPS
			
			timeleft = updateInterval;												//  Update Time
			
			accum = 0.0f;															// 	Accum Equal To 0
			
			frames = 0;																//  Frames = 0
				
		}
	}
}
