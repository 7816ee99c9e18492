/*
 * Fires a rocket forward whenever a 200-unit ray ahead hits a collider tagged "PlayerColl" and the
 * weapon is armed.
 */
using System;
using UnityEngine;

[Serializable]
public class AIWeapon1 : MonoBehaviour
{
	public Rigidbody rocket;
	public float velosityPower = 100;
	public Vector3 forward;
	public bool timerON = true;
	public float timer = 2f;
	public int pieces;

	public virtual void Update()
	{
		bool go = true;
		// timerON true means armed. After a shot the timer counts down, and at zero the weapon
		// re-arms and the timer resets to 5, so the first cooldown lasts 2 seconds and later ones
		// 5.
		if (!timerON) timer -= Time.deltaTime;
		if (timer <= 0)
		{
			timerON = true;
			timer = 5;
		}

		RaycastHit hit = default(RaycastHit);
		Debug.DrawRay(transform.position, transform.forward * 200f, Color.white);
		bool rayCast = Physics.Raycast(transform.position, transform.forward, out hit, 200f);

		if (rayCast)
		{
			Debug.DrawLine(transform.position, hit.point, Color.red);
			if (hit.collider.tag == "PlayerColl" && timerON == go)
			{
				Rigidbody clone = null;
				clone = Instantiate(rocket, transform.position, transform.rotation) as Rigidbody;
				clone.velocity = transform.TransformDirection(Vector3.forward * velosityPower);
				timerON = false;
			}
		}
	}

	public virtual void Main() {}
}
