/*
 * In Awake, enables RobotControllerAnimator only in the Windows editor and ControlByRunWalkBtn on
 * every other platform, including other editors.
 */
using UnityEngine;

public class CheckRunningPlatform : MonoBehaviour {
	// Use this for initialization
	void Awake () {


		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			GetComponent<RobotControllerAnimator>().enabled = true;
		}
		else
		{
			GetComponent<ControlByRunWalkBtn>().enabled = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}


}
