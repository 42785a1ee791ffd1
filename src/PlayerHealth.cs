/*
 * Lowers health, which is also the bar's fill; above zero it plays the hit sound, otherwise, only
 * once, the death sound and ScoreScript.YouLose.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour {

	public Image healthBar;
	public float healthValue;
	bool isGameOver;

	void Start () {
		isGameOver = false;
	}

	public void DecreasePlayerHealth (float v)
	{
		healthValue = healthValue-v;
		healthBar.fillAmount = healthValue;
		if(healthValue > 0)
		{
			SoundPlayerScript.instance.PlayPLayerHithSound();
		}
		else if(!isGameOver)
		{
			SoundPlayerScript.instance.PlayMyDeathSound();
			RobotControllerManager._instance.GetComponent<ScoreScript>().YouLose();
			isGameOver = true;
		}
	}
}
