/*
 * On any collision, logs the other object's name and stops the root object's rigidbody by zeroing
 * its velocity.
 */
using UnityEngine;

public class CheckIfCollide : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnCollisionEnter(Collision other)
	{
		print (other.transform.name);

		transform.root.gameObject.GetComponent<Rigidbody> ().velocity = Vector3.zero;

	
			
	}
}
