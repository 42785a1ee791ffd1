/*
 * Shows the level buttons one at a time on enable, playing a sound and waiting 0.2 seconds before
 * each next one, and hides them all on disable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelsAPearAI : MonoBehaviour {
   public GameObject[] allLevelsBtn;
	void OnEnable () {
		StartCoroutine(ShowLevelsBtn());
	}
	
	void Update () {
		
	}

	 IEnumerator ShowLevelsBtn()
	{
		for(int i=0;i<allLevelsBtn.Length;i++)
		{
			SoundPlayerScript.instance.Play_LevelsApearSound();
			allLevelsBtn[i].SetActive(true);
			yield return new WaitForSeconds(0.2f);
		}
	}

	void OnDisable()
	{
		for(int i=0;i<allLevelsBtn.Length;i++)
		{
			allLevelsBtn[i].SetActive(false);
		}
	}
}
