/*
 * On enable, registers itself as the score script's enemy target, points the indicator at itself
 * after one second, and checks every 3 s whether any Bot- or Tank-tagged objects remain. When none
 * remain and the car is active, it faces the car, hides the car controls and, for the walk type,
 * runs toward the car. Within 3 units of the car it plays idle and counts timeDelayToShowWin down,
 * then calls YouWin and destroys itself. If the car is inactive when enemies are gone, it shows
 * the message panel once.
 */
using UnityEngine;

public class CivilianAI : MonoBehaviour {

	/// <summary>
	/// Walk civilians run to the car once enemies are gone; idle ones only wait for the car to come
	/// within 3 units.
	/// </summary>
	public enum walkOrIdle {walk,idle}

	public string mesgToShowWhenEnemiesDied;
	public float runSpeed;
	public string idleAnimationName;
	public string runAnimationName;
	bool isNeedToGoTowardsPlayer;
	public float timeDelayToShowWin;
	bool isMessageShow;
	public walkOrIdle type;

	void OnEnable()
	{
		isNeedToGoTowardsPlayer = false;
		isMessageShow = false;
		RobotControllerManager._instance.GetComponent<ScoreScript>()._enemyTargetReference = gameObject;
		Invoke ("SettMySelfToIndicator",1f);
		InvokeRepeating ("CheckIfEnemiesDied",1f,3f);
	}

	void SettMySelfToIndicator()
	{
		indicatorPointerAI.instance._target = gameObject;
	}


	// Update is called once per frame
	void Update () {
		if(type == walkOrIdle.walk)
		{
			if(isNeedToGoTowardsPlayer)
			{
				if(gameObject)
				{
					GetComponent<Animation>().CrossFade(runAnimationName);

					// Keeps the transform button hidden on every frame while the civilian runs to
					// the car.
					if(RobotControllerManager._instance.btnTransform.activeInHierarchy)
					{
						RobotControllerManager._instance.btnTransform.SetActive(false);
					}
					CheckingDistanceFromPlayer();
					transform.position = Vector3.MoveTowards(transform.position,RobotControllerManager._instance._Car.transform.position,
					                                         runSpeed*Time.deltaTime);
				}
			}
		}
		else
		{
			CheckingDistanceFromPlayer();
		}
	 
	}



	void CheckingDistanceFromPlayer()
	{
		float dis = Vector3.Distance (RobotControllerManager._instance._Car.transform.position, transform.position);
		if (dis < 3f) {
			GetComponent<Animation>().CrossFade(idleAnimationName);
			// The countdown only advances on frames spent within range, so time spent farther away
			// does not count toward the win.
			timeDelayToShowWin = timeDelayToShowWin - Time.deltaTime;

			if(timeDelayToShowWin<=0)
			{
				RobotControllerManager._instance.GetComponent<ScoreScript>().YouWin();
				GameObject.Destroy(gameObject);
			}


		}
	}

	void CheckIfEnemiesDied()
	{
		GameObject[] allBotsEnemy = GameObject.FindGameObjectsWithTag ("Bot");
		GameObject[] allTanksEnemy = GameObject.FindGameObjectsWithTag ("Tank");

		if(allBotsEnemy.Length<=0 && allTanksEnemy.Length<=0)
		{
			if(RobotControllerManager._instance._Car.activeInHierarchy)
			{
				transform.LookAt(RobotControllerManager._instance._Car.transform.position);
				RobotControllerManager._instance.carControllerUI.SetActive(false);
				RobotControllerManager._instance._Car.transform.LookAt(transform.position);
				isNeedToGoTowardsPlayer = true;
			}
			else
			{
				if(!isMessageShow)
				{
					RobotControllerManager._instance.messagePanel.SetActive(true);
					RobotControllerManager._instance.mesgLabel.text = mesgToShowWhenEnemiesDied;
					isMessageShow = true;
				}
			}
		}


	}




}
