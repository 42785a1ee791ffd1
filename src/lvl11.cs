using UnityEngine;

/// <summary>
/// This level has no behaviour yet; Start and Update are empty.
/// </summary>
public class lvl11 : MonoBehaviour {



	

	// Use this for initialization
	void Start () {
		
		



	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
