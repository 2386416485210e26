/*
 * Hides the mesh renderers of every waypoint and spawner at start, leaving them as invisible
 * markers; each one must have a MeshRenderer.
 */
using UnityEngine;

public class WaypointSystem : MonoBehaviour 
{
	public GameObject[] Spawners;
	public Transform[] waypoints;
	
	void Start () 
	{
		for (int i = 0; i < waypoints.Length; i++) 
		{
			waypoints[i].GetComponent<MeshRenderer>().enabled = false;
		}

		
		for (int i = 0; i < Spawners.Length; i++) 
		{
			Spawners[i].GetComponent<MeshRenderer>().enabled = false;
		}
	}
}
