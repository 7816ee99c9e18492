/*
 * Makes a projectile that explodes on its first collision, spawning the explosion prefab and
 * playing boom at its own audio volume before removing itself; if nothing is hit, it is destroyed
 * after six seconds.
 */
using UnityEngine;

[System.Serializable]
public class rocketExplosion : MonoBehaviour {

	public float radius = 2.0f;
	public float power = 1000000.0f;
	public float explosiveLift = 1000.0f;
	public float liftForce = 200000.0f;
	public Transform explosion;
	public AudioClip boom;


	public virtual void Start () {
		Destroy(gameObject,6);
	}
public virtual void OnCollisionEnter (Collision collision) {
        Vector3 explosionPos = transform.position;

		// Only objects tagged Player, Enemy1, Enemy2 or Barrel are pushed away, using power within
		// radius, with explosiveLift adding upward push; any other hit only shows and sounds the
		// explosion.
		if (collision.gameObject.tag == "Player" || collision.gameObject.tag == "Enemy1" || collision.gameObject.tag == "Enemy2" || collision.gameObject.tag == "Barrel")
		{
			collision.rigidbody.AddExplosionForce (power, explosionPos, radius, explosiveLift);
			AudioSource.PlayClipAtPoint(boom, transform.position, audio.volume);
			Instantiate (explosion,transform.position,transform.rotation);
			Destroy (gameObject);
		}
		else
		{
			Instantiate (explosion,transform.position,transform.rotation);
			AudioSource.PlayClipAtPoint(boom, transform.position, audio.volume);
			Destroy (gameObject);
		}
    }
	public virtual void Update () {
	
	}
	public virtual void Main() {}
}
