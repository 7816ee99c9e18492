/*
 * Picks which of two tagged enemies is locked on and shows the lock state in a scaled on-screen
 * label. The trigger callbacks set one flag per enemy while it is inside this object's trigger.
 * Update measures each enemy's distance to the player and turns the two flags into the static
 * target: 0 for none, 1 or 2 for an enemy.
 */
using UnityEngine;

[System.Serializable]
public class CarAim : MonoBehaviour {

	/// <summary>
	/// Being static, target is shared by every CarAim instance and can be read by other classes.
	/// </summary>
	[System.NonSerialized]
	public  static int target;
	public GUIText aimtext;
    
	public GameObject player;
	public GameObject enemy1;
	public GameObject enemy2;
    public float distance1;
    public float distance2;
	public int target1;
	public int target2;
	public int screenHeight;
	public int screenWidth;
	public float fontSize;

	public void Start () {
		aimtext = GameObject.Find("GUIaimLock").guiText;

		screenHeight = Screen.height;
		screenWidth = Screen.width;
		// Screen.height / 20 is integer division, so a 600-pixel screen gives a font size of 30.
		fontSize = screenHeight/20;

		aimtext.fontSize = (int)(fontSize * 1);

		player = GameObject.FindGameObjectWithTag("Player");
        enemy1 = GameObject.FindGameObjectWithTag("Enemy1");
		enemy2 = GameObject.FindGameObjectWithTag("Enemy2");
	}

    public void Update(){

        distance1 = Vector3.Distance(enemy1.transform.position, player.transform.position);
        distance2 = Vector3.Distance(enemy2.transform.position, player.transform.position);
    

	// The label shows target as it was before this frame's selection below runs.
	if(target == 0){

		aimtext.guiText.text = ("NO TARGET");
		aimtext.guiText.color = Color.red;
	}
	else{
		aimtext.guiText.text = ("TARGET" + "\n" + "ACQUIRED");
		aimtext.guiText.color = Color.green;
	}

	// When both enemies are in range the nearer one wins, and an exact tie goes to enemy 1.
	if( target1 == 1 && target2 == 1 )
	{
		if(distance1 <=distance2)
			target = 1; 
		else
			target = 2;       
	}
	else if(target1 == 1 && target2 == 0)
		target = 1;
	else if(target1 == 0 && target2 == 1)
		target = 2;
	else
		target = 0;
}//end Update

	public void OnTriggerEnter(Collider other) {
        
        if(other.gameObject.tag == "Enemy1")
            target1 = 1;

        if(other.gameObject.tag == "Enemy2")
            target2 = 1;
	
	}
    public void OnTriggerExit(Collider other) {

        if(other.gameObject.tag == "Enemy1")
            target1 = 0;

        if(other.gameObject.tag == "Enemy2")
            target2 = 0;
	
	}

}
