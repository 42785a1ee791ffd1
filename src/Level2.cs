/*
 * Sets up a level with one girl and a random enemy at each bot position. It then polls every 0.2
 * seconds until the player exists and places it at a random spawn point.
 */
using UnityEngine;

public class Level2 : MonoBehaviour {


	public GameObject lvlData;
	private GameObject _playerRobot;
	public GameObject girl;
	public GameObject[] allEnemies;
	public GameObject girlPos;
	public GameObject[] botsPosition;

	public GameObject[] allPlayerPositions;

	void OnEnable ()

	{
		lvlData.SetActive (true);
		InvokeRepeating ("SetPlayerPosition", 0.2f, 0.2f);
		SpawanEnemyAndGirl ();
	}

	void Update () {
	
	}


	void SetPlayerPosition()
	{
		_playerRobot = RobotControllerManager._instance.player;

		if(_playerRobot)
		{
			int _TotalPosition = allPlayerPositions.Length;
			// Integer Random.Range excludes the upper bound, so the index runs from 0 to Length-1.
			int randomIntPos = Random.Range (0, _TotalPosition);


			_playerRobot.transform.position = allPlayerPositions[randomIntPos].transform.position;
			_playerRobot.transform.rotation = allPlayerPositions[randomIntPos].transform.rotation;

			CancelInvoke ("SetPlayerPosition");
		}
	
	}

	void SpawanEnemyAndGirl ()
	{

		Instantiate (girl, girlPos.transform.position, Quaternion.identity);


		// Each bot position gets its own prefab picked at random from allEnemies, so the same
		// prefab may repeat.
		for (int i = 0; i < botsPosition.Length; i++) {
			Instantiate (allEnemies [Random.Range (0, allEnemies.Length)], botsPosition [i].transform.position, Quaternion.identity);
		}
	}

}
