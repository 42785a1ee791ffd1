/*
 * Gives a robot tagged BossEnemy a two-shot volley every three seconds, starting one second after
 * enabling. FireNow triggers the left animation, FireLeft fires 0.5 seconds later, and NowRight
 * fires 0.4 seconds after that.
 */
using System;
using UnityEngine;

public class GiantRobotAI : MonoBehaviour
{

	public GameObject robotBullet;
	public GameObject firePointLeft;
	public GameObject firePointRight;
	Animator anim;
	public float force;

	void OnEnable ()
	{
		anim = GetComponent<Animator>();
		InvokeRepeating("FireNow",1f,3f);
	}

    void Update()
    {

    }

	void FireNow(){

		if(transform.tag == "BossEnemy"){
			anim.SetTrigger("fireLeft");
			SoundPlayerScript.instance.Play_RobotFireSoundBig();
			Invoke("FireLeft",0.5f);
		}else
			CancelInvoke("FireLeft");
	}

	void FireLeft(){

		GameObject laser = Instantiate(robotBullet, firePointLeft.transform.position, Quaternion.identity) as GameObject;
		Invoke("NowRight",0.4f);
		// Speed is drawn between force minus 10 and force plus 10 along the robot's facing, so
		// force 30 gives 20 to 40.
		laser.GetComponentInChildren<Rigidbody>().velocity = transform.forward * UnityEngine.Random.Range(force - 10f, force + 10f);
		SoundPlayerScript.instance.Play_RobotFireSoundBig();
	}
	void NowRight(){

		anim.SetTrigger("fireRight");
		GameObject laser = Instantiate(robotBullet, firePointRight.transform.position, Quaternion.identity) as GameObject;
		laser.GetComponentInChildren<Rigidbody>().velocity = transform.forward * UnityEngine.Random.Range(force - 10f, force + 10f);
	}

	void OnDisable(){
		
		CancelInvoke("FireNow");
	}
}
