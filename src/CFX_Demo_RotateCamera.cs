/*
 * Orbits this object around rotationCenter, about the world up axis, at speed degrees per second.
 */
using UnityEngine;

public class CFX_Demo_RotateCamera : MonoBehaviour {
	
	/// <summary>
	/// Static, so it is shared by all instances.
	/// </summary>
	public static bool rotating = true;
	
	public Transform rotationCenter;
	public float speed = 30;
	
	// Update is called once per frame
	void Update () {
		if(rotating)
		{
			transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);
		}
	}
}
