/*
 * Homes a missile onto whichever form, player robot or car, is active at Start. A trigger contact
 * hurts a Player-tagged root and always removes the missile.
 */
using UnityEngine;

public class missileScript : MonoBehaviour {

	private GameObject missileDestination;
	private GameObject allAttackPosition;
	private Vector3 temp;
	private GameObject _target;
	void Start () {
		if ( RobotControllerManager._instance.player.activeInHierarchy )
			_target = RobotControllerManager._instance.player;
		else
			_target = RobotControllerManager._instance._Car;
	
	}
	
	// Update is called once per frame
	void Update () {
		temp = new Vector3 ( 0, 1.0f , 0  );
		// Covers 60% of the remaining gap each frame, so 10 units away becomes 4 and then 1.6,
		// aimed one unit above the target.
		transform.position = Vector3.Lerp( transform.position, _target.transform.position + temp , 0.6f);
		Destroy ( gameObject ,2f);
	}
	void FixedUpdate () {
	}
	void OnCollisionEnter ( Collision other ){
		print ( "OnCollisionEnter");
	
	}
	void OnTriggerEnter ( Collider col ){
		if ( col.gameObject.transform.root.tag == "Player"){
			if(col.transform.root.GetComponent<PlayerHealth>()){
				col.transform.root.GetComponent<PlayerHealth>().DecreasePlayerHealth(0.004f);
			}else if (col.transform.root.GetComponent<PlayerCarHealth>()){

				col.transform.root.GetComponent<PlayerCarHealth>().DecreasePlayerHealth(0.003f);
			}
		}
		
		Destroy ( gameObject );
	}
}
