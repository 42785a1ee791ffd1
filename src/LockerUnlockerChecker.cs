/*
 * Hides the lock objects of cleared levels once at startup, using the cleared-level count saved in
 * PlayerPrefs.
 */
using UnityEngine;

public class LockerUnlockerChecker : MonoBehaviour {

	public static LockerUnlockerChecker instance = null;

	int noOfClearedLevels;
	public GameObject[] alLocks,_allLevelsBtn;

	void Awake(){
		if (instance == null) {
			instance = this;
		} 
	}
	void Start () {

		noOfClearedLevels = PlayerPrefs.GetInt ("NoOfLevelsCleared",0);
		DisbaleAllClearLevelsLock (noOfClearedLevels);
	}
	void Update () {
		
	}

	void DisbaleAllClearLevelsLock(int noOfLevelsClear){

		// The bound is inclusive, so a saved count of 3 hides locks 0 through 3; the lock at index
		// 12 stays active.
		for (int i = 0; i <= noOfLevelsClear; i++) {
			if (i != 12) {
				alLocks [i].SetActive (false);
			}
		}
	}
}
