/*
 * Reads the SelectedTrack preference at start and loads the matching scene, Level1 to Level4.
 */
using UnityEngine;

[System.Serializable]
public class loading : MonoBehaviour {

	public int currentTrack;
	// Use this for initialization
	public virtual void Start () {
		currentTrack = PlayerPrefs.GetInt("SelectedTrack");
		
		// Any other value, including the 0 that GetInt returns when the key is absent, loads
		// nothing.
		if(currentTrack == 1)
			{Application.LoadLevel("Level1");}
		else if(currentTrack == 2)
			{Application.LoadLevel("Level2");}
		else if(currentTrack == 3)
			{Application.LoadLevel("Level3");}
		else if(currentTrack == 4)
			{Application.LoadLevel("Level4");}
	}

	public virtual void Main() {}
}
