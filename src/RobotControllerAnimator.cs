using UnityEngine;

// Keyboard walking in the editor: the robot walks while the Vertical axis is off zero.
public class RobotControllerAnimator : MonoBehaviour {

	void Update () {
		RobotControllerManager._instance.GetCurrentPlayerAnimator().SetBool("isWalk", Input.GetAxis("Vertical") != 0);
	}
}
