using UnityEngine;

// The on-screen run and walk buttons: the robot walks while their Vertical axis is off zero.
public class ControlByRunWalkBtn : MonoBehaviour {

	void Update () {
		RobotControllerManager._instance.GetCurrentPlayerAnimator().SetBool("isWalk", CnControls.CnInputManager.GetAxis("Vertical") != 0);
	}
}
