/*
 * Holds an inspector-filled array of checkpoint transforms and has no behaviour.
 */
using UnityEngine;

public class CheckpointCounterOnPlayer : MonoBehaviour {

	public Transform[]	checkPointArray;
	
}
