/*
 * Steers an enemy toward the player or, when the player is inactive, the car, and fires only while
 * roughly facing it. The target is re-picked once a second. Each frame within attackingDis, the
 * enemy slerps toward the target.
 */
using UnityEngine;

public class EnemyRobotAI : MonoBehaviour
{

	GameObject _target;
	public float turnSpeed;
	public float attackingDis;
	
	void Start ()
	{
		InvokeRepeating("CheckRobotOrCarActive",0.1f,1f);
	}

    void Update()
    {
		// _target stays null until the first check at 0.1 seconds.
		if(_target){
			float dis = Vector3.Distance(transform.position,_target.transform.position);
			if(dis <= attackingDis){
				StartAttacking();
			}
		}
    }

	void CheckRobotOrCarActive(){
		if(RobotControllerManager._instance.player.activeInHierarchy){
			_target = RobotControllerManager._instance.player;
		}else{
			_target = RobotControllerManager._instance._Car;
		}

	}

	void StartAttacking(){

			Vector3 lookPos = _target.transform.position - transform.position;
			transform.rotation  = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(lookPos),turnSpeed * Time.deltaTime);
			float ang = Vector3.Angle(lookPos,transform.forward);
			// Firing switches on only within 10 degrees of the target.
			if(ang <= 10){
				GetComponent<EnemyFireSc>().enabled = true;
			}else
				GetComponent<EnemyFireSc>().enabled = false;
	}

}
