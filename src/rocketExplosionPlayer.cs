/*
 * Explodes a projectile on collision with much smaller forces than rocketExplosion; contact with
 * the Player is ignored, and the projectile is destroyed after six seconds if it never explodes.
 */
using UnityEngine;

[System.Serializable]
public class rocketExplosionPlayer : MonoBehaviour {

	public float radius = 2.0f;
	public float power = 100.0f;
	public float explosiveLift = 10.0f;
	public float liftForce = 200f;
	public Transform explosion;
	public AudioClip boom;


	public virtual void Start () {
		Destroy(gameObject,6);
	}
public virtual void OnCollisionEnter (Collision collision) {
        Vector3 explosionPos = transform.position;

		// A Player-tagged hit returns before any effect, so the projectile survives that contact
		// and can still explode on a later collision.
		if (collision.gameObject.tag == "Player")
    		{
        	return;
    		}

		// Only Enemy1 and Enemy2 are pushed; Barrel and every other object get just the effect and
		// sound.
		if (collision.gameObject.tag == "Enemy1" || collision.gameObject.tag == "Enemy2")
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
