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
		// GetComponentsInChildren also returns the container's own Transform, so it is skipped.
		// Waypoints keep the order the call returns.
		Component[] waypointContainerTransforms = waypointContainer.GetComponentsInChildren(typeof(Transform));
		waypoints = new UnityScript.Lang.Array();
		Transform transformObj = default(Transform);
		foreach (Transform tempLoopVar_transformObj in waypointContainerTransforms)
		{
			transformObj = tempLoopVar_transformObj;
			if (transformObj != waypointContainer.transform)
			{
				waypoints[waypoints.length] = transformObj;
			}
		}
	}

	public new virtual void Main() {}
}
