/*
 * Sends an AI car back to the nearest Respawn-tagged object when it stalls or lands in water.
 * Update finds the closest point each frame and starts a timer once x and z velocity are both
 * within ±5. After wait seconds it moves the car there if the car is still slow. OnTriggerEnter
 * does the same reset at once on water, using the point Update last chose.
 */
using System;
using UnityEngine;

[Serializable]
public class AIRespawn : MonoBehaviour
{
    public GameObject[] respawnsAI;
    public bool timerON;
    public float timer;
    public int wait = 4;
    public Vector3 velocity;
    private GameObject closestRespawn;
    public float distanceR;

    public virtual void Start()
    {
        // Gathered once in Start, so respawn points added later are never considered.
        respawnsAI = GameObject.FindGameObjectsWithTag("Respawn");
    }

    public virtual void Update()
    {
        bool gd = true;
        velocity = transform.rigidbody.velocity;
        if (respawnsAI.Length > 0)
        {
            closestRespawn = respawnsAI[0];
            float closestDistance = Vector3.Distance(transform.position, respawnsAI[0].transform.position);
            // A point replaces the candidate only when it is strictly closer, so on ties the
            // earlier array entry wins; distances 10, 7, 7 pick the second point.
            for (int i = 0; i < respawnsAI.Length; i++)
            {
                float candidateDistance = Vector3.Distance(transform.position, respawnsAI[i].transform.position);
                if (!(Mathf.Abs(candidateDistance) >= Mathf.Abs(closestDistance)))
                {
                    closestRespawn = respawnsAI[i];
                    closestDistance = candidateDistance;
                }
            }
            // This line and the rotation copy below both read the respawn object's Rigidbody, so
            // each Respawn-tagged object needs that component.
            distanceR = Vector3.Distance(transform.position, closestRespawn.rigidbody.position);
            if (
                transform.rigidbody.velocity.x <= 5 && transform.rigidbody.velocity.z <= 5 &&
                transform.rigidbody.velocity.x >= -5 && transform.rigidbody.velocity.z >= -5
            )
            {
                // Nothing here switches the timer off when the car speeds up again, so once armed
                // the count runs on until wait is reached.
                timerON = true;
            }
            if (timerON == gd)
            {
                timer += Time.deltaTime;
            }
            // The speed test is repeated when the timer expires, so a car that has recovered stays
            // where it is, and the timer restarts on its next slow frame.
            if (timer >= wait)
            {
                timer = 0;
                timerON = false;
                if (
                    transform.rigidbody.velocity.x <= 5 && transform.rigidbody.velocity.z <= 5 &&
                    transform.rigidbody.velocity.x >= -5 && transform.rigidbody.velocity.z >= -5
                )
                {
                    // Position, velocity, rotation and spin are all reset so the car carries no
                    // momentum out of the respawn point.
                    transform.position = closestRespawn.transform.position;
                    transform.rigidbody.velocity = new Vector3(0, 0, 0);
                    transform.rigidbody.rotation = closestRespawn.rigidbody.rotation;
                    transform.rigidbody.angularVelocity = Vector3.zero;
                    Debug.Log("reseted AI");
                }
            }
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "water")
        {
            transform.position = closestRespawn.transform.position;
            transform.rigidbody.velocity = new Vector3(0, 0, 0);
            transform.rigidbody.rotation = closestRespawn.rigidbody.rotation;
            transform.rigidbody.angularVelocity = Vector3.zero;
            Debug.Log("reseted AI");
        }
    }

    public virtual void Main()
    {
    }
}
