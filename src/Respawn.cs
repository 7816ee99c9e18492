/*
 * Moves this object back to the nearest Respawn-tagged point. Start caches all such points once.
 * Update finds the closest point each frame by straight-line distance. On the R key it moves
 * there, clears linear and angular velocity and copies the point's rigidbody rotation.
 * OnTriggerEnter does the same on touching a collider tagged water, using the point found in the
 * latest Update.
 */
using UnityEngine;

[System.Serializable]
public class Respawn : MonoBehaviour
{
	public GameObject[] respawns;
	private GameObject closestRespawn;
	
	public Respawn()
	{
	}

	public virtual void  Start()
	{
		respawns = GameObject.FindGameObjectsWithTag("Respawn");
	}

	public virtual void  Update()
	{
		// With no respawn points, closestRespawn stays null and both the search and the key check
		// are skipped.
		closestRespawn = respawns.Length > 0 ? respawns[0] : null;
		if (respawns.Length > 0)
		{
			float distance = Mathf.Abs(Vector3.Distance(transform.position, respawns[0].transform.position));

			// The search starts from point 0 and uses a strict <, so ties keep the earlier point.
			// For example, two points both 10 units away leave index 0 chosen.
			for (int i = 0; i < respawns.Length; i++)
			{
				float curDistance = Mathf.Abs(Vector3.Distance(transform.position, respawns[i].transform.position));
				
				if (curDistance < distance)
				{
					closestRespawn = respawns[i];
					distance = curDistance;
				}
			}
			
			if (Input.GetKeyDown(KeyCode.R))
			{
				// Velocity is zeroed so the body does not carry its old momentum into the new
				// spot. The chosen point must have a Rigidbody for its rotation to be read.
				transform.position = closestRespawn.transform.position;
				transform.rigidbody.velocity = new Vector3(0,0,0);
				transform.rigidbody.rotation = closestRespawn.rigidbody.rotation;
				transform.rigidbody.angularVelocity = Vector3.zero;
				Debug.Log(transform.position);
			}
		}
	}
	
	public virtual void  OnTriggerEnter(Collider other)
	{
		if (other.tag == "water")
		{
			// This relies on Update having already set closestRespawn to the nearest point.
			transform.position = closestRespawn.transform.position;
			transform.rigidbody.velocity = new Vector3(0,0,0);
			transform.rigidbody.rotation = closestRespawn.rigidbody.rotation;
			transform.rigidbody.angularVelocity = Vector3.zero;
		}
	}
}
