/*
 * Runs a timed tank level: on enable it spawns three tanks, places the player at a random spawn
 * point and starts the timer. A check every second, starting five seconds in, brings in GientRobot
 * once one tank or fewer remains, reports the win when that robot is also gone, and meanwhile adds
 * small bots.
 */
using UnityEngine;

public class Level7 : MonoBehaviour {

	public GameObject lvlData;

	public GameObject[] smallEnemyBots;
	public GameObject[] smallBotPos;

	public GameObject[] allTankPos;
	public GameObject tank;

	private GameObject _playerRobot;
	public GameObject[] allPlayerPositions;
	public GameObject GientRobot;
	public int totNumOfEnemiesNeedToGenerate;

	public float roundTime;

	void OnEnable () {
		InvokeRepeating ("CheckEnemies", 5f, 1f);
		lvlData.SetActive (true);
		SpawnTank ();
		InvokeRepeating ("SetPlayerPos", 0.2f, 0.2f);
		GetComponent<TimerScript> ().enabled = true;
		GetComponent<TimerScript> ().gameTime = roundTime;
	}

	void Update () {
	
	}

	void SpawnTank ()
	{
		Instantiate (tank, allTankPos [0].transform.position, Quaternion.identity);
		Instantiate (tank, allTankPos [1].transform.position, Quaternion.identity);
		Instantiate (tank, allTankPos [2].transform.position, Quaternion.identity);
	}

	void SetPlayerPos()
	{
		_playerRobot = RobotControllerManager._instance.player;

		if(_playerRobot) {
			int _totalPos = allPlayerPositions.Length;
			int _RandomIntPos = Random.Range (0, _totalPos);

			_playerRobot.transform.position = allPlayerPositions[_RandomIntPos].transform.position;
			_playerRobot.transform.rotation = allPlayerPositions[_RandomIntPos].transform.rotation;

			CancelInvoke ("SetPlayerPos");
		}

	}

	void CheckEnemies()
	{

		GameObject[] _TankAI = GameObject.FindGameObjectsWithTag("Tank");

		// GientRobot is activated when at most one Tank-tagged object remains.
		if (_TankAI.Length <= 1) {
			if(GientRobot)
				GientRobot.SetActive (true);
		}


		// Once GientRobot is destroyed, Unity's null comparison treats it as null, so the win
		// waits for it.
		if (_TankAI.Length <= 1 && GientRobot == null) {
			RobotControllerManager._instance.GetComponent<ScoreScript> ().YouWin ();
			CancelInvoke ("CheckEnemies");
		}

		// While fewer than three tanks remain, each check adds one small bot at a random position
		// until the counter reaches 7. Starting from 0, that allows seven extra bots.
		if (_TankAI.Length < 3 && totNumOfEnemiesNeedToGenerate < 7) {
			totNumOfEnemiesNeedToGenerate++;
			Instantiate (smallEnemyBots [Random.Range (0, smallEnemyBots.Length)], smallBotPos [Random.Range (0, smallBotPos.Length)].transform.position, Quaternion.identity);
		}
	}
}
