/*
 * Serializable data holders grouping agent job points by side: each point pairs a transform with
 * an occupancy flag, a cached position hidden from the Inspector and a follow-on transform.
 */
using UnityEngine;


[System.Serializable]
public class AgentJobTransformPoint
{
	public Transform jobTransform;
	public bool isOccupied;
	public AgentJobSide jobSide;
	
	[HideInInspector]
	public Vector3 jobPosition;
	
	public Transform successiveTransform;
}

[System.Serializable]
public class AgentJobSideTransform
{
	public AgentJobSide jobSide;
	public Transform sidePathCalcTransform;	
	public AgentJobTransformPoint[] jobPoints;
	public bool isActive = true;
}
