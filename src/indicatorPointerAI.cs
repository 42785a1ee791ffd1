/*
 * Singleton marker that tracks _target's x and z at its own height. It runs in LateUpdate so it
 * uses positions after this frame's Update movement.
 */
using UnityEngine;

public class indicatorPointerAI : MonoBehaviour {

	public GameObject _target;
	public static indicatorPointerAI instance;
	void Awake(){
		if ( instance == null ){

			instance = this;
		} else {
			Destroy ( this.gameObject );
		}
	}

	void LateUpdate () {
		if ( _target ){
			Vector3 tempPos = _target.transform.position;
			tempPos.y = transform.position.y;
			transform.position = tempPos;
		}
	}
}
