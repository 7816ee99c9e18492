using UnityEngine;

[System.Serializable]
public class playSound : MonoBehaviour {

	/// <summary>
	/// The clip is only stored here; this script never plays it.
	/// </summary>
	public AudioClip nitroSound;
	
	// Update is called once per frame
	public virtual void Update () {
		
	}
	public virtual void Main() {}
}
