/*
 * Sets up a timed level. On enable it shows the level data, starts the timer at roundTime and
 * spawns one random girl per girl position and one random enemy per bot position. It then moves
 * the player to one fixed spot once the player exists.
 */
using UnityEngine;

public class Level5 : MonoBehaviour {


	public GameObject lvlData;
	private GameObject _playerRobot;
	public GameObject PlayerPositions;
	public GameObject[] girls;
	public GameObject[] allGirlPositions;
	public GameObject[] allEnemies;
	public GameObject[] botsPosition;

	public float roundTime;

	void OnEnable () {

		lvlData.SetActive (true);
		GetComponent<TimerScript>().enabled = true;
		GetComponent<TimerScript> ().gameTime = roundTime;
		InvokeRepeating ("SetPlayerPosition", 0.1f, 0.2f);
		SpawnGirls ();
		SpawnEnemies ();
	}

	void Update () {
	
	}

	void SetPlayerPosition()
	{
		_playerRobot = RobotControllerManager._instance.player;

		if(_playerRobot)
		{

			// The player copies the fixed PlayerPositions transform. Polling starts 0.1 seconds in
			// and ends after the first success.
			_playerRobot.transform.position = PlayerPositions.transform.position;
			_playerRobot.transform.rotation = PlayerPositions.transform.rotation;

			CancelInvoke ("SetPlayerPosition");
		}

	}


	void SpawnGirls ()
	{

		for (int i = 0; i < allGirlPositions.Length; i++) {
			Instantiate (girls[Random.Range(0, girls.Length)], allGirlPositions [i].transform.position, Quaternion.identity);
		}
	}

	void SpawnEnemies ()
	{
		for (int i = 0; i < botsPosition.Length; i++) {
			Instantiate (allEnemies [Random.Range (0, allEnemies.Length)], botsPosition [i].transform.position, Quaternion.identity);
		}
	}
}
