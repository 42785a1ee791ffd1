/*
 * Sends OnMouseDown to whatever object a ray from the main camera through a touch hits, on the
 * touch's first frame only.
 */
using UnityEngine;

public class TouchToMouse : MonoBehaviour {
	void Update () {

		foreach(Touch singleTouch in Input.touches){
			var myRay = Camera.main.ScreenPointToRay (singleTouch.position);

			RaycastHit myHit;
			if(Physics.Raycast(myRay , out myHit)){
				if(singleTouch.phase==TouchPhase.Began){
			myHit.transform.gameObject.SendMessage("OnMouseDown");
				}
			}

		}
	
	}
}
