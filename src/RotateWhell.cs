using UnityEngine;

internal class RotateWhell : MonoBehaviour {

	public Vector3 temp;
	public float speed;
	// Use this for initialization
	void Awake () {
	
	
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(temp * Time.deltaTime *speed);
	}
}
