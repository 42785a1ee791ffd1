/*
 * Grows localScale by speed × temp per second until its x reaches maximumScal, then removes this
 * component, leaving the final scale.
 */
using UnityEngine;

public class anim_scaling : MonoBehaviour {

	public float speed;
	public Vector3 temp;
	public float maximumScal;
	void OnEnable(){


	}
	// Update is called once per frame
	void Update () {
		if(this.transform.localScale.x < maximumScal){
			transform.localScale += speed * temp * Time.deltaTime;
		} else {
			Destroy(this.GetComponent<anim_scaling>());
		}
	}
}
