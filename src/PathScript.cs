/*
 * Collects every descendant Transform of waypointContainer into waypoints in hierarchy order.
 */
using System;
using UnityEngine;

[Serializable]
public class PathScript : MonoBehaviour
{
	public GameObject waypointContainer;
	private UnityScript.Lang.Array waypoints;
	private int currentWaypoint;

	public virtual void GetWaypoints()
	{
		// The results include the container's own Transform, which the loop skips. Each remaining
		// one is appended by writing at index length.
		Component[] waypointContainerTransforms = waypointContainer.GetComponentsInChildren(typeof(Transform));
		waypoints = new UnityScript.Lang.Array();
		foreach (Transform transformObj in waypointContainerTransforms)
		{
			if (transformObj != waypointContainer.transform)
			{
				waypoints[waypoints.length] = transformObj;
			}
		}
	}

	public virtual void Main() {}
}
