/*
 * Subtracts damage from healthValue, shows it as the bar's fill, and triggers the lose flow once
 * it reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerCarHealth : MonoBehaviour {

	public Image healthBar;
	public float healthValue;
	bool isGameOver;
	SoundPlayerScript soundObj;
	// Use this for initialization
	void Start () {
		isGameOver = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void DecreasePlayerHealth (float v)
	{
		healthValue = healthValue-v;
		// fillAmount is clamped to 0 to 1, so health is read as a fraction of full.
		healthBar.fillAmount = healthValue;
		if(healthValue > 0)
		{
		}
		else if(healthValue <= 0 && !isGameOver)
		{
			RobotControllerManager._instance.GetComponent<ScoreScript>().YouLose();
			// Later hits then skip YouLose.
			isGameOver = true;
		}
	}
}
