using UnityEngine;

public class GameSave : MonoBehaviour {
	
	[System.NonSerialized]
	public static	int[] 	inventoryArraySaved;

	public	int	coins;
	
	void	OnSave ()
	{
		
		PlayerPrefs.SetInt("Coins", coins);								//  Save Coins Using PlayerPrefs
	}
	
	void	OnLoad ()
	{	
		// The current coins value is returned when "Coins" was never saved.
		coins = PlayerPrefs.GetInt ("Coins", coins);								//  Load the Coins Earned Using PlayerPrefs
	}
}
