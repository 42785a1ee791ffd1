using UnityEngine;

public class TouchToMouse : MonoBehaviour {
	void Update () {

		var myRay = Camera.main.ScreenPointToRay (Input.mousePosition);
		
		foreach(Touch singleTouch in Input.touches){

			RaycastHit myHit;
			if(Physics.Raycast(myRay , out myHit)){
				// Only touches in the Began phase send OnMouseDown, so a held finger taps once.
				if(singleTouch.phase==TouchPhase.Began){
			myHit.transform.gameObject.SendMessage("OnMouseDown");
				}
			}

		}
	
	}
}
