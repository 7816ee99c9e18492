/*
 * In Start, instantiates the MenuMusic prefab only when no object tagged Music exists, so
 * returning to the scene does not add another.
 */
using UnityEngine;

[System.Serializable]
public class MusicManager : MonoBehaviour
{
	public GameObject MenuMusic;
	public GameObject m;
	
	public MusicManager()
	{
	}

	public virtual void  Start()
	{
		m = GameObject.FindGameObjectWithTag("Music");
		if(!m)
			Instantiate(MenuMusic, Vector3.zero, Quaternion.identity);
	}
}
