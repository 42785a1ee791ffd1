/*
 * Sets up a level whose enemies are cycled over fixed positions and places the player at a fixed
 * spot once the player exists. From five seconds on, it checks each second for remaining
 * Bot-tagged objects to report the win.
 */
using UnityEngine;

public class Level6 : MonoBehaviour {


	public GameObject lvlData;
	public GameObject[] AllEnemyPositions;
	public GameObject[] enemies;
	private GameObject _playerRobot;
	public GameObject PlayerPosition;

	void OnEnable () 
	{
		lvlData.SetActive (true);
		SpawnEnemies ();
		InvokeRepeating ("SetPlayerPosition", 0.1f, 0.2f);

		InvokeRepeating ("CheckEnemies", 5f, 1f);
	}

	void Update () {
	
	}

	void SpawnEnemies ()
	{
		for (int i = 0; i < AllEnemyPositions.Length; i++) {
			// Prefabs are used in turn by index: with five positions and two prefabs, the order is
			// 0, 1, 0, 1, 0.
			Instantiate (enemies[i%enemies.Length], AllEnemyPositions [i].transform.position, Quaternion.identity);
		}
	}

	void SetPlayerPosition()
	{
		_playerRobot = RobotControllerManager._instance.player;

		if(_playerRobot)
		{
			

			_playerRobot.transform.position = PlayerPosition.transform.position;
			_playerRobot.transform.rotation = PlayerPosition.transform.rotation;

			CancelInvoke ("SetPlayerPosition");
		}

	}

	void CheckEnemies()
	{

		GameObject[] _enemies = GameObject.FindGameObjectsWithTag("Bot");


		if (_enemies.Length <= 0) {
			RobotControllerManager._instance.GetComponent<ScoreScript> ().YouWin ();
			CancelInvoke ("CheckEnemies");
		}

	}
}
