/*
 * Each tree adds its position to a static list at Awake and then removes only its component,
 * leaving the GameObject; reset starts a new list.
 */
using UnityEngine;
using System.Collections;
using System;

public class Tree : MonoBehaviour
{
	
	public static ArrayList trees = new ArrayList();
	
	public static void reset()
	{
		trees = new ArrayList();
	}
	
	public void Awake()
	{
		trees.Add (this.transform.position);
		UnityEngine.Object.Destroy(this);
	}
	
	public void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawCube(transform.position, Vector3.one);
	}
}
