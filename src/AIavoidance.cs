/*
 * Casts debug-drawn rays around the object and builds a direction, dir, that points at target and
 * is pushed away from surfaces hit by two short probes.
 */
using System;
using UnityEngine;

[Serializable]
public class AIavoidance : MonoBehaviour
{
	private Vector3 dir;
	public Vector3 target = new Vector3(0, 0, 0);
	private Vector3 dirFull;

	public virtual void Start() {}

	public virtual void FixedUpdate()
	{
		RaycastHit hit = default(RaycastHit);
		RaycastHit hitClose = default(RaycastHit);

		Ray ray = new Ray(transform.position, transform.TransformDirection(Vector3.forward));
		Debug.DrawLine(ray.origin, ray.origin + ray.direction * 10.0f, Color.blue);

		// rightRay is only drawn, while leftRay, turned 25 degrees, is cast up to 10 units.
		var right = Quaternion.Euler(0, -15f, 0) * transform.forward;
		var rightRay = new Ray(transform.position, right);
		Debug.DrawLine(rightRay.origin, rightRay.origin + rightRay.direction * 10.0f, Color.green);

		var left = Quaternion.Euler(0, 25f, 0) * transform.forward;
		var leftRay = new Ray(transform.position, left);
		if (Physics.Raycast(leftRay, out hitClose, 10)) if (hit.transform != transform) Debug.DrawLine(transform.position, hitClose.point, Color.yellow);

		// dir is rebuilt from scratch each physics step, so pushes from earlier steps don't
		// accumulate.
		dir = (target - transform.position).normalized;

		if (Physics.Raycast(transform.position, transform.forward, out hit, 100) && hit.transform != transform)
		{
			Debug.DrawLine(transform.position, hit.point, Color.blue);
		}

		// The probes are offset half a unit along world x, not local x, so they don't turn with
		// the object. Each one-unit hit adds its surface normal times 20, outweighing the
		// unit-length target direction.
		Vector3 lc = transform.position + new Vector3(0.5f, 0f, 0f);
		Vector3 rc = transform.position + new Vector3(-0.5f, 0f, 0f);

		if (Physics.Raycast(lc, transform.forward, out hitClose, 1) && hitClose.transform != transform)
		{
			Debug.DrawLine(lc, hitClose.point, Color.red);
			dir += hitClose.normal * 20f;
		}

		if (Physics.Raycast(rc, transform.forward, out hit, 1) && hit.transform != transform)
		{
			Debug.DrawLine(rc, hit.point, Color.green);
			dir += hit.normal * 20f;
		}
	}

	public virtual void Main() {}
}
