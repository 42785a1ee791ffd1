/*
 * Faces whichever player form is active and drains its health on a timer while it stays close.
 * Start polls every second whether the robot or the car is active and sets the target to match.
 * Update then rotates toward that target within alertDis, and within playerDeathDis deals 0.2
 * damage each time the countdown runs out.
 */
using UnityEngine;

public class CheckIfPlayerNear : MonoBehaviour {

	GameObject _target;
	public float turnSpeed;
	public float alertDis;
	public float playerDeathDis;
	bool isPlayerDied;
	public float healthDecRatio;
	// Use this for initialization
	void Start () {
		isPlayerDied = false;
		// The first check runs after 0.1 s, so _target is unset for that first moment and Update
		// skips its work until then.
		InvokeRepeating("CheckRobotOrCarActive",0.1f,1f);
	}
	
	// Update is called once per frame
	void Update () {
	
		if(_target)
		{
			float dis = Vector3.Distance(transform.position,_target.transform.position);

			if(dis<=alertDis)
			{
				print("Distance from Player "+dis);

				RotateTowardsPlayer();

				if(dis<=playerDeathDis)
				{
					if(!isPlayerDied)
					{
						// healthDecRatio serves as a countdown; after the first hit it resets to
						// 0.5, so further damage lands every half second spent in range.
						healthDecRatio = healthDecRatio - Time.deltaTime;

						if(healthDecRatio<=0)
						{
							healthDecRatio = 0.5f;

							
							if(RobotControllerManager._instance.player.activeInHierarchy)
							{
							_target = RobotControllerManager._instance.player;
							_target.GetComponent<PlayerHealth>().
									DecreasePlayerHealth(0.2f);
							}
							else
							{
								_target = RobotControllerManager._instance._Car;
								_target.GetComponent<PlayerCarHealth>().DecreasePlayerHealth(0.2f);
							}

						}


					}
				}


			}
		}
	
	}

	void CheckRobotOrCarActive()
	{
		if(RobotControllerManager._instance.player.activeInHierarchy)
		{
			_target = RobotControllerManager._instance.player;
		}
		else
		{
			_target = RobotControllerManager._instance._Car;
		}

	}

	void RotateTowardsPlayer()
	{
			transform.LookAt(_target.transform.position);
	}


}
