/*
 * One node of a linked waypoint chain. Awake stores the node marked isStart in the shared static
 * start, and editor gizmos show each node with a line to its next.
 */
using System;
using UnityEngine;

[Serializable]
public class WayPoint : MonoBehaviour
{
	[NonSerialized]
	public static WayPoint start;
	public WayPoint next;
	public bool isStart;

	public virtual Vector3 CalculateTargetPosition(Vector3 position)
	{
		var v3 = gameObject.transform.position;
		// Returns this node's position until the given position is within 5 units, then next's, so
		// next must be set; e.g. 4 units away gives next's position.
		return Mathf.Abs(Vector3.Distance(v3, position)) >= 5
				? v3
				: next.transform.position;
	}

	public virtual void Awake()
	{
		if (!next)
			Debug.Log("This waypoint is not connected,you need to set the next waypoint!", this);
		if (isStart)
			start = this;
	}

	public virtual void OnDrawGizmos()
	{
		Gizmos.color = new Color(1, 0, 0, 0.3f);
		Gizmos.DrawCube(transform.position, new Vector3(5, 5, 5));
		if (next)
		{
			Gizmos.color = Color.green;
			Gizmos.DrawLine(transform.position, next.transform.position);
		}
	}

	public virtual void Main() {}
}
