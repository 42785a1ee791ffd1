/*
 * Turns toward a target every frame, starting with the Horse-tagged object, and after two seconds
 * registers itself as the indicator's target.
 */
using UnityEngine;

public class TankAI : MonoBehaviour {

	GameObject _target;
	public float turnSpeed;
	void OnEnable () {
		_target = GameObject.FindGameObjectWithTag("Horse");
		Invoke("SettMySelfToIndicator",2);
	}

	void SettMySelfToIndicator ()
	{
		indicatorPointerAI.instance._target = this.gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		if(_target)
		{
			Vector3 targetDir = _target.transform.position-transform.position;

			transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(targetDir),turnSpeed * Time.deltaTime);
	}
 }

	/// <summary>
	/// Retargets to the player: checks at once and then every 2 seconds, picking the robot when it
	/// is active and the car otherwise.
	/// </summary>
	public void RotateTowardsPlayer()
	{
		CheckWhetherIsCarOrRobot();
		InvokeRepeating("CheckWhetherIsCarOrRobot",1,2);
	}

	void CheckWhetherIsCarOrRobot()
	{
		if(RobotControllerManager._instance.player.activeInHierarchy)
		{
			_target = RobotControllerManager._instance.player ;
		}
		else
		{
			_target = RobotControllerManager._instance._Car;
		}
	}
}
