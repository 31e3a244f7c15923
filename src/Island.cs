/*
 * Each island adds itself to a static list on Awake, and islands compare by id so that list can be
 * sorted; reset starts a new empty list.
 */
using UnityEngine;
using System.Collections;
using System;

public class Island : MonoBehaviour, System.IComparable
{
	public int id = 0;
	
	public static ArrayList islands = new ArrayList();
	
	public static void reset()
	{
		islands = new ArrayList();
	}
	
	public void Awake()
	{
		islands.Add(this);
	}
	
	public void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawCube(transform.position, Vector3.one);
	}
	
	public int CompareTo(System.Object obj)
    {
        Island o = (Island)obj;
        return this.id.CompareTo(o.id);
    }
}
