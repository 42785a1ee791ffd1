/*
 * Fires shells from firePoint along the tank's forward axis, at a random speed between force - 10
 * and force + 10.
 */
using UnityEngine;

public class TankFire : MonoBehaviour {

	public GameObject tankBullet;
	public GameObject firePoint;
	public float force;

	// Update is called once per frame
	void Update () {
	
	}
	void OnEnable(){

		// The first shot comes one second after enabling, then one every three seconds; OnDisable
		// cancels it, so re-enabling restarts the schedule.
		InvokeRepeating("FireNow",1.0f,3.0f);
	}
	
	void FireNow () {
		GameObject bulletCreated = ( GameObject ) Instantiate ( tankBullet,firePoint.transform.position , Quaternion.identity );
		bulletCreated.GetComponentInChildren<Rigidbody>().velocity = transform.forward *  Random.Range(force - 10.0f, force + 10.0f );
	}
	void OnDisable(){
		CancelInvoke("FireNow");
	}
}
