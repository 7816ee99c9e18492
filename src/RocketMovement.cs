/*
 * Moves a fired rocket forward at velosityPower units per second and, when a target is chosen,
 * turns it toward that target. Start reads the target index from CarAim.target and looks up
 * enemies by tag: indices 1 to 3 pick Enemy1 to Enemy3, and 0 means no homing. Update translates
 * the rocket forward every frame and, when homing, rotates the rigidbody toward the target.
 */
using UnityEngine;

[System.Serializable]
public class RocketMovement : MonoBehaviour
{
	public float velosityPower;
	public float damping;
	public GameObject target, target1, target2, target3;
	public float distance1, distance2, distance3;
	public float startX;
	public float playerPos;
	public float enemy1Pos;
	public float enemy2Pos;
	public float enemy3Pos;
	
	public int targetNum;

	public RocketMovement()
	{
		// At the default speed of 100, a rocket covers about 1.67 units per frame at 60 fps.
		velosityPower = 100;
		damping = 2;
	}
	
	public virtual void  Start()
	{
		targetNum = CarAim.target;
		playerPos = CarControl.positionCounter;
	
		enemy1Pos = AIScript1.positionCounter;
		enemy2Pos = AIScript2.positionCounter;
		
		target1 = GameObject.FindGameObjectWithTag("Enemy1");
		target2 = GameObject.FindGameObjectWithTag("Enemy2");
		// Enemy3 is looked up only when an object named Enemy3 exists, so on a track with two AI
		// cars target3 stays null.
		if(GameObject.Find("Enemy3") !=null)
			target3 = GameObject.FindGameObjectWithTag("Enemy3");
		
		targetNum = CarAim.target;
	
		// With index 0, target stays unset and Update only flies the rocket straight.
		if (targetNum == 1)
			target = target1;
		else if (targetNum == 2)
			target = target2;
		else if (targetNum == 3)
			target = target3;

	}
	
	public virtual void  Update()
	{
		if (targetNum == 0)
		{
			transform.Translate(Vector3.forward * velosityPower * Time.deltaTime);
		}
		
		else
		{
			transform.Translate(Vector3.forward * velosityPower * Time.deltaTime);
			// RotateTowards caps each turn at 5 degrees per frame and does not scale it by
			// Time.deltaTime, so at 60 fps the rocket can turn up to 300 degrees per second.
			var lookPos = Quaternion.LookRotation(target.transform.position - transform.position);
			rigidbody.MoveRotation(Quaternion.RotateTowards(transform.rotation,lookPos, 5));
		}
	}
}
