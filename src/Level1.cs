/*
 * Starts the first level when enabled. It activates the tank, moves the player to a set spot once
 * the player exists, starts the timer and makes the tank the score target after one second.
 */
using UnityEngine;

public class Level1 : MonoBehaviour {

	private GameObject _playerRobot;

	public GameObject _newPos;
    public GameObject tank;

	void OnEnable()

	{
        tank.SetActive(true);
        InvokeRepeating("AssignPos",0.1f, 0.2f);
        InvokeRepeating("CheckIfTankAlive", 5f, 1f);
        GetComponent<TimerScript>().enabled = true;
        Invoke("SetAsTarget", 1f);
	}

    void SetAsTarget()
    {
        RobotControllerManager._instance.GetComponent<ScoreScript>()._enemyTargetReference = tank;
    }
		
	void Update () {
	
	}


	void AssignPos()
	{
		
		_playerRobot = RobotControllerManager._instance.player;
		if(_playerRobot){
			_playerRobot.transform.position = _newPos.transform.position;
			_playerRobot.transform.rotation = _newPos.transform.rotation;

			// The 0.2-second polling stops after the first successful placement.
			CancelInvoke ("AssignPos");

		}


	}

    void CheckIfTankAlive()
    {

        GameObject[] _enemies = GameObject.FindGameObjectsWithTag("Tank");


        // From five seconds in, this runs each second. When no Tank-tagged object is left, the win
        // is reported once and the check stops.
        if (_enemies.Length <= 0)
        {
            RobotControllerManager._instance.GetComponent<ScoreScript>().YouWin();
            CancelInvoke("CheckIfTankAlive");
        }

    }
}
