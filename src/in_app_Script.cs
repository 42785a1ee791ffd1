/*
 * Start calls inAppInitialIzation, which sets a local key string and schedules Querrry one second
 * later; Querrry fills a local two-entry product ID array, and Buy_Button only prints to the
 * console.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class in_app_Script : MonoBehaviour {



	// Use this for initialization
	void Start () {
		inAppInitialIzation ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void inAppInitialIzation()
	{
		string MyGoogleAppKey   = "your public key from the Android developer portal here"; 
		MyGoogleAppKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

		Invoke ("Querrry", 1);
	}



	 void Querrry()
	{
		string[] productIDs = new string[2];
		productIDs [0] = "com.belronor.kids.maths.buddy.magical.learning.games.grade2.premium";
		productIDs [1] = "com.belronor.kids.maths.buddy.magical.learning.games.grade2.premium";
	}


	public void Buy_Button()
	{
		print ("uy");
	}
}
