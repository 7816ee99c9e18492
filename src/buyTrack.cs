/*
 * Confirms a track purchase. Awake reads coins and the selected track from PlayerPrefs and lays
 * out the labels. Start fills in the name and price for tracks 2 to 4. On Yes, Update deducts the
 * price, marks the track unlocked and returns to TrackSelect, while No returns without changes.
 */
using UnityEngine;

[System.Serializable]
public class buyTrack : MonoBehaviour {

	public int currentCoins;
	public int currentTrack;
	public GUIText yes;
	public GUIText no;
	public GUIText title;
	public int carValue;
	public string trackName;
	public int trackPrice;
	public float fontSize;
	public float screenHeight;
	public float screenWidth;
    public virtual void Awake () {
		screenHeight=Screen.height;
		screenWidth=Screen.width;
		fontSize=screenHeight/20;
		no.fontSize=(int)(fontSize*2.5f);
		yes.fontSize=(int)(fontSize*2.5f);
		title.fontSize=(int)(fontSize*1.5f);
		currentCoins=PlayerPrefs.GetInt("Coins");
		currentTrack=PlayerPrefs.GetInt("SelectedTrack");
		no.pixelOffset=new Vector2(screenWidth*0.65f,(screenHeight/2)-(fontSize*4));
		yes.pixelOffset=new Vector2(screenWidth*0.35f,(screenHeight/2)-(fontSize*4));
		title.pixelOffset=new Vector2(screenWidth*0.5f,screenHeight-(fontSize*4));
	}
	public virtual void Start () {
		// A track outside 2 to 4 leaves the name and price as they were.
		if(currentTrack==2){trackName="AIRPORT";
			trackPrice=15000;
		}
		else if(currentTrack==3){trackName="MOUNTAINS";
			trackPrice=20000;
		}
		else if(currentTrack==4){trackName="SUNSET CITY";
			trackPrice=25000;
		}
		yes.text="YES";
		no.text="NO";
		title.text="DO YOU WANT TO BUY THE "+"\n"+trackName+"  FOR: "+trackPrice+"\n"+"YOUR COINS: "+currentCoins;
	}

	public virtual void  Update () {
		foreach(var myTouch in Input.touches){
			if(myTouch.phase==TouchPhase.Began && yes.HitTest(myTouch.position))
			{
				// The balance was checked in TrackSelect before this scene loaded, so the
				// subtraction here assumes the coins cover the price; 18000 coins minus 15000
				// leaves 3000.
				currentCoins=currentCoins-trackPrice;
				PlayerPrefs.SetInt("Coins",currentCoins);
				// Setting the unlock flag to 1 makes TrackSelect show this track as owned and
				// enable Select for it.
				if(currentTrack==2){ PlayerPrefs.SetInt("Track2unl",1);
				PlayerPrefs.SetInt("SelectedTrack",currentTrack);}
				else if(currentTrack==3){ PlayerPrefs.SetInt("Track3unl",1);
				PlayerPrefs.SetInt("SelectedTrack",currentTrack);}
				else if(currentTrack==4){ PlayerPrefs.SetInt("Track4unl",1);
				PlayerPrefs.SetInt("SelectedTrack",currentTrack);}
				Application.LoadLevel("TrackSelect");		
			}	
			if(myTouch.phase==TouchPhase.Began && no.HitTest(myTouch.position))
			{	
				Application.LoadLevel("TrackSelect");		
			}
			
		}

	}
	
}
