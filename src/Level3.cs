/*
 * Sets up a level with two tanks and a random civilian at each kid position. It then polls every
 * 0.2 seconds until the player exists and places it at a random spawn point.
 */
using UnityEngine;

public class Level3 : MonoBehaviour {


	public GameObject lvlData;

	public GameObject[] allTankPos;
	public GameObject tank;

	public GameObject[] KidsPositions;
	public GameObject[] civilians;

	private GameObject _playerRobot;
	public GameObject CarPlayer;
	public GameObject[] allPlayerPositions;

	void OnEnable () {lvlData.SetActive (true);
		SpawnTank ();
		SpawnKids ();


		InvokeRepeating ("SetPlayerPosition", 0.2f, 0.2f);

	}

	void Update () {
	
	}

	void SpawnTank ()
	{
		// Exactly two tanks are spawned, at the first two entries, so allTankPos must hold at
		// least two positions.
		Instantiate (tank, allTankPos [0].transform.position, Quaternion.identity);
		Instantiate (tank, allTankPos [1].transform.position, Quaternion.identity);
	}

	void SpawnKids ()
	{
		for (int i = 0; i < KidsPositions.Length; i++) {
			// Each kid position gets a civilian prefab chosen at random, so the same prefab can
			// appear more than once.
			Instantiate (civilians [Random.Range (0, civilians.Length)], KidsPositions [i].transform.position, Quaternion.identity);
		}
	}

	void SetPlayerPosition()
	{
		_playerRobot = RobotControllerManager._instance.player;

		if(_playerRobot) {
			// The index is drawn from 0 to Length-1, and placement happens only once.
			int _totalPos = allPlayerPositions.Length;
			int _RandomIntPos = Random.Range (0, _totalPos);

			_playerRobot.transform.position = allPlayerPositions[_RandomIntPos].transform.position;
			_playerRobot.transform.rotation = allPlayerPositions[_RandomIntPos].transform.rotation;

			CancelInvoke ("SetPlayerPosition");
		}

	}
}
