using UnityEngine;

[System.Serializable]
public class destroyTime : MonoBehaviour {

	public float destroyAfter = 2;
	private float timer;

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	// Zero or negative destroyAfter removes the object on its first frame.
	timer += Time.deltaTime;
	if (timer >= destroyAfter) {Destroy(gameObject);}
	}
	public virtual void Main() {}
}
