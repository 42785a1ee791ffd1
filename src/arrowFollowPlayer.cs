/*
 * Keeps a single marker over the object passed to SetCurrentPlayer, copying that object's x and z
 * each frame while keeping its own height.
 */
using UnityEngine;

public class arrowFollowPlayer : MonoBehaviour {
	public static arrowFollowPlayer _instance = null;
	private GameObject _player;

	void Awake(){
		// A second instance destroys its whole GameObject.
		if ( _instance == null )
			_instance = this;
		else 
			Destroy ( this.gameObject );
	}
	// Update is called once per frame
	void Update () {
		if ( _player ){
			Vector3 newPos = _player.transform.position;
			newPos.y = transform.position.y;
			transform.position = newPos;
		}
	}
	public void SetCurrentPlayer(GameObject target){
		_player = target;
	}
}
