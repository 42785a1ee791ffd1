/*
 * Sets up a timed fight. On enable it shows the level data, spawns a random enemy at each enemy
 * position, sets the timer to roundTime and places the player at a random spawn point once the
 * player exists. A repeating check reports the win when no Bot-tagged object is left.
 */
using UnityEngine;

public class Level4 : MonoBehaviour {


	public GameObject lvlData;
	public GameObject[] allPlayerPositions;
	public GameObject[] allEnemyPositions;
	public GameObject[] Enemies;
	private GameObject _playerRobot;
	public int roundTime;

	void OnEnable () {

		lvlData.SetActive (true);
		InvokeRepeating ("SetPlayerPosition", 0.2f, 0.2f);
		SpawnEnemy ();

		GetComponent<TimerScript> ().enabled = true;
		GetComponent<TimerScript> ().gameTime = roundTime;

		InvokeRepeating ("CheckEnemies", 5f, 1f);

	}

	void Update () {
	
	}
	void SpawnEnemy ()
	{
		for (int i = 0; i < allEnemyPositions.Length; i++) {
			Instantiate (Enemies [Random.Range (0, Enemies.Length)], allEnemyPositions [i].transform.position, Quaternion.identity);
		}
	}

	void SetPlayerPosition()
	{
		_playerRobot = RobotControllerManager._instance.player;

		if(_playerRobot)
		{
			int _TotalPosition = allPlayerPositions.Length;
			int randomIntPos = Random.Range (0, _TotalPosition);


			_playerRobot.transform.position = allPlayerPositions[randomIntPos].transform.position;
			_playerRobot.transform.rotation = allPlayerPositions[randomIntPos].transform.rotation;

			CancelInvoke ("SetPlayerPosition");
		}

	}


	void CheckEnemies()
	{

		// This runs each second from five seconds after enable. At zero Bot-tagged objects it
		// reports the win once and stops.
		GameObject[] _enemies = GameObject.FindGameObjectsWithTag("Bot");


		if (_enemies.Length <= 0) {
			RobotControllerManager._instance.GetComponent<ScoreScript> ().YouWin ();
			CancelInvoke ("CheckEnemies");
		}

	}
}
