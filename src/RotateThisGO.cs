using UnityEngine;

public class RotateThisGO : MonoBehaviour {

	public Vector3 rotat;
	public float speed;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The axis vector is scaled by speed, giving degrees per second on each local axis.
		transform.Rotate(rotat*speed * Time.deltaTime);
	}
}
