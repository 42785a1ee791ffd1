using UnityEngine;

public class TimerScript : MonoBehaviour {

	public float gameTime;
	bool isTimeOver;

	// Counts down only while enabled; the levels enable it.
	void Update () {
		if(isTimeOver)
			return;
		gameTime = gameTime - Time.deltaTime;
		if(gameTime <= 0)
		{
			isTimeOver = true;
			RobotControllerManager._instance.GetComponent<ScoreScript>().YouLose();
		}
	}
}
