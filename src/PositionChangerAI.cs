/*
 * Moves along temp at speed, flipping the direction every delay seconds so the object goes back
 * and forth.
 */
using UnityEngine;
public class PositionChangerAI : MonoBehaviour {

	public Vector3 temp;
	public float speed,delay;
	void OnEnable () {
		InvokeRepeating("Changer",delay, delay);
	}
	
	void Update () {
	transform.position += temp*speed*Time.deltaTime;
	}

	void Changer ()
	{
		speed = speed*-1;
	}
}
