/*
 * Once a second, targets the player robot if it is active and otherwise the car; each frame it
 * faces that target and flies toward it until within MinDist, then enables its EnemyFireSc.
 */
using UnityEngine;

public class HeliCopterAI : MonoBehaviour {
	private GameObject _target;
	public float MoveSpeed = 4;
	public float MinDist;
	public float MaxDist = 10;

	void OnEnable()
	{
		InvokeRepeating ("CheckRobotOrCarActive", 0.1f, 1f);
	}
	void Update()
	{

		if (_target) {
			


			transform.LookAt (_target.transform.position);
			if (Vector3.Distance (transform.position, _target.transform.position) >= MinDist) {

				transform.position += transform.forward * MoveSpeed * Time.deltaTime;
			} else {
				// Nothing here disables firing again, even if the target moves away.
				this.transform.GetComponent<EnemyFireSc> ().enabled = true;

			}
		}
	}
	void CheckRobotOrCarActive()
	{
		if (RobotControllerManager._instance.player.activeInHierarchy) {
			_target = RobotControllerManager._instance.player;

		} else {
			_target = RobotControllerManager._instance._Car;
		}
	}
}
