/*
 * Shows a not-enough-coins prompt with BUY COINS and NO labels placed relative to the screen size.
 * Touching NO returns to the Lobby.
 */
using UnityEngine;

[System.Serializable]
public class NotEnoughMoney : MonoBehaviour
{
	public int currentCoins;
	public GUIText yes, no, title;

	public NotEnoughMoney()
	{
	}
	
	public virtual void  Awake()
	{
		currentCoins = PlayerPrefs.GetInt("Coins");
		// YES sits right of centre at 65% of the width, NO sits left at 35%, and the title is 100
		// px below the top.
		yes.pixelOffset = new Vector2 (Screen.width*0.65f, Screen.height/2);
		no.pixelOffset = new Vector2 (Screen.width*0.35f, Screen.height/2);
		title.pixelOffset = new Vector2 (Screen.width*0.5f, Screen.height-100);
	}
	
	public virtual void  Start()
	{
		yes.text = "BUY COINS";
		no.text = "NO";
		title.text = "YOU DONT HAVE" + "\n" + "ENOUGH COINS";
	}
	
	public virtual void  Update()
	{
		// Only the first frame of each touch is checked against the NO label.
		foreach (Touch i in Input.touches) 
		{
			if (i.phase == TouchPhase.Began && no.HitTest(i.position))
				Application.LoadLevel("Lobby");
		}
	}
}
