/*
 * Waypoints add themselves to a static list on Awake and form a graph through their connections.
 * In the editor, each draws a blue cube and a line to every non-null link.
 */
using UnityEngine;
using System.Collections;

public class Waypoint : MonoBehaviour
{
	public int id = 0;
	public Waypoint[] connections = null;
	
	public static ArrayList waypoints = new ArrayList();
	
	public static void reset()
	{
		waypoints = new ArrayList();
	}
	
	public void Awake()
	{
		waypoints.Add(this);
	}
	
	public void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;
		Gizmos.DrawCube(transform.position, Vector3.one);
		
		for (var i = 0; i < connections.Length; i++)
		{
			Waypoint waypoint = connections[i];
			if (waypoint == null)
			{
				continue;
			}
		
			Gizmos.DrawLine(transform.position, waypoint.transform.position);
		}
	}
}
