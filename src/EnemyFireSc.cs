/*
 * While enabled, fires two bullets on a fixed timer, one from each side point, starting fireRate
 * seconds after enabling; disabling cancels the timer.
 */
using UnityEngine;

public class EnemyFireSc : MonoBehaviour {
	public float fireRate = 1f;
	public GameObject bullet;
	public float bulletForce;
	public GameObject leftPoint;
	public GameObject rightPoint;

	void OnEnable()
	{
		// fireRate is read only here, so a new value takes effect on the next enable.
		InvokeRepeating ("ShootNow", fireRate, fireRate);
	}
	void Update()
	{
		
	}
	void ShootNow()
	{
		print ("DDD");
		SoundPlayerScript.instance.Play_RobotFireSoundSmall ();
		GameObject clone;
		clone = Instantiate(bullet, leftPoint.transform.position, leftPoint.transform.rotation) as GameObject;
		GameObject clone1;
		clone1 = Instantiate (bullet, rightPoint.transform.position, rightPoint.transform.rotation) as GameObject;
	}
	void OnDisable(){
		CancelInvoke ("ShootNow");
	}
}
