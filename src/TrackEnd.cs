/*
 * Shows the post-race summary. Awake reads coins, leftover rockets and nitros, finishing position
 * and track from PlayerPrefs and places the labels. Start tints the trophy and computes the
 * payout. Update handles touches on Continue or Restart, saving the new coin total and clearing
 * the race values before loading the next scene.
 */
using UnityEngine;

[System.Serializable]
public class TrackEnd : MonoBehaviour {

	public int currentCoins;
	public int rocket;
	public int nitro;
	public int mine;
	public int position;
	public GUIText continu;
	public GUIText restart;
	public GUIText title;
	public int currentTrack;
	public GameObject trophy;
	public GameObject clickSound;
	
	public virtual void Awake () {
		clickSound = (GameObject)Resources.Load("buttonSound");
		currentCoins=PlayerPrefs.GetInt("Coins");
		rocket=PlayerPrefs.GetInt("Rocket");
		nitro=PlayerPrefs.GetInt("Nitro");
		position=PlayerPrefs.GetInt("Position");
		currentTrack=PlayerPrefs.GetInt("SelectedTrack");
		continu.pixelOffset=new Vector2(Screen.width*0.8f,Screen.height*0.25f);
		restart.pixelOffset=new Vector2(Screen.width*0.2f,Screen.height*0.25f);
		title.pixelOffset=new Vector2(Screen.width*0.5f,Screen.height-100);
	}
	public virtual void Start () {
		// Positions 1, 2 and 3 get gold-, grey- and bronze-like tints, and any other position
		// leaves the trophy's colour unchanged.
		if(position==1){trophy.renderer.material.color=new Color(0.75f,0.58f,0.1f);}
			else if(position==2){trophy.renderer.material.color=new Color(0.5f,0.5f,0.5f);}
				else if(position==3){trophy.renderer.material.color=new Color(0.75f,0.25f,0.15f);}
		// The position reward is (track*5000+15000)/(position*2) in integer division, so track 2
		// in position 3 gives 25000/6 = 4166, plus 500 for each rocket and nitro left.
		currentCoins=currentCoins+(rocket*500)+(nitro*500)+(((currentTrack*5000)+15000)/(position*2));
		continu.text="CONTINUE";
		restart.text="RESTART";
		title.text="SUMMARY: "+"\n"+"POSITION: "+position+" = "+((currentTrack*5000)+15000)/(position*2)+" COINS"+"\n"
					+"ROCKETS LEFT: "+rocket+" = "+rocket*500+" COINS"+"\n"
					+"NITROS LEFT: "+nitro+" = "+nitro*500+" COINS"+"\n"
					+"TOTAL COINS: "+currentCoins;
	}
	public virtual void  Update () {
		foreach(var myTouch in Input.touches){
			if(myTouch.phase==TouchPhase.Began && continu.HitTest(myTouch.position))
			{
				Instantiate(clickSound, Vector3.zero, Quaternion.identity);
				PlayerPrefs.SetInt("Coins",currentCoins);
				PlayerPrefs.SetInt("Position",0);
				PlayerPrefs.SetInt("Nitro",0);
				PlayerPrefs.SetInt("Rocket",0);	
				Application.LoadLevel("Lobby");
			}
			// Restart reloads the scene for tracks 1 to 4. For any other track value the coins and
			// position are still saved, but no scene loads.
			if(myTouch.phase==TouchPhase.Began && restart.HitTest(myTouch.position))
			{
				Instantiate(clickSound, Vector3.zero, Quaternion.identity);
				PlayerPrefs.SetInt("Coins",currentCoins);
				PlayerPrefs.SetInt("Position",0);
				if(currentTrack==1){
					PlayerPrefs.SetInt("Nitro",0);
					PlayerPrefs.SetInt("Rocket",0);
					Application.LoadLevel("Level1");
				}
				else if(currentTrack==2){
					PlayerPrefs.SetInt("Nitro",0);
					PlayerPrefs.SetInt("Rocket",0);
					Application.LoadLevel("Level2");
				}
				else if(currentTrack==3){
					PlayerPrefs.SetInt("Nitro",0);
					PlayerPrefs.SetInt("Rocket",0);
					Application.LoadLevel("Level3");
				}
				else if(currentTrack==4){
					PlayerPrefs.SetInt("Nitro",0);
					PlayerPrefs.SetInt("Rocket",0);
					Application.LoadLevel("Level4");
				}
			}
		}
	}
}
