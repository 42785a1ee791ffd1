/*
 * Switches the player between a car form and a robot form. Whichever is active is hidden, and the
 * other is shown at its exact position and rotation. Two transformation effects spawn at the old
 * spot, and the main camera's SmoothFollowAdvanced is retargeted to the new form.
 */
using UnityEngine;

public class TransformManager : MonoBehaviour {
    public GameObject car;
    public GameObject robot;
    /// <summary>
    /// Needs at least two entries, because indexes 0 and 1 are both spawned on every switch.
    /// </summary>
    public GameObject[] trnasformationEffects;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void TransformFromOneToAnother(){
        //fetch first car object.
        bool carObj = isCarEnabled();
        if(carObj){
            GameObject eff  = (GameObject) Instantiate ( trnasformationEffects[0],car.transform.position,Quaternion.identity);
            GameObject eff2  = (GameObject) Instantiate ( trnasformationEffects[1],car.transform.position,Quaternion.identity);
            robot.SetActive(true);
            robot.transform.position = car.transform.position;
            robot.transform.rotation = car.transform.rotation;
            car.SetActive(false);
            Camera.main.GetComponent<SmoothFollowAdvanced>().SetTarget(robot);
        }else {
            GameObject eff = (GameObject) Instantiate ( trnasformationEffects[0],robot.transform.position,Quaternion.identity);
            GameObject eff2  = (GameObject) Instantiate ( trnasformationEffects[1],robot.transform.position,Quaternion.identity);
            car.SetActive(true);
            car.transform.position = robot.transform.position;
            car.transform.rotation = robot.transform.rotation;
            robot.SetActive(false);
             Camera.main.GetComponent<SmoothFollowAdvanced>().SetTarget(car);
        }
    }
	bool isCarEnabled(){
		// Uses activeInHierarchy, so a car hidden only by an inactive parent also counts as
		// disabled and sends the next switch down the robot-to-car branch.
		if ( car.activeInHierarchy )
			return true;
		else 
			return false;

	}
}
