/*
 * Destroys its object timeDelay seconds after each enable; the delay is read when OnEnable runs.
 */
using UnityEngine;

public class DestroyeMe : MonoBehaviour {

	public float timeDelay;
	// Use this for initialization
	void OnEnable () {

		Invoke ("DelMe", timeDelay);
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	void DelMe()
	{
		if(gameObject)
		{
			GameObject.Destroy(gameObject);
		}
	}

}
