/*
 * Runs the player side of a level: it picks and activates the saved robot and level at scene
 * start, and it drives melee, gun and grenade actions through the robot's Animator. It swaps the
 * robot with a car by toggling which of the two is active, and it fires timed bullet volleys from
 * whichever one is active. The HUD, pause, result, purchase and rating panel buttons are handled
 * here too, along with a grenade count that is mirrored in PlayerPrefs under "TotalBomb". Rewarded
 * and plain Unity Ads add grenades to that count. Pausing and the purchase panel set
 * Time.timeScale to 0, and the button handlers set it back to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class RobotControllerManager : MonoBehaviour {
	/// <summary>
	/// Awake keeps the first instance in this static field and destroys any later one.
	/// </summary>
	public static RobotControllerManager _instance = null; // for Singleton

	/// <summary>
	/// Indexed by EnableSelectedRobot: 0 is the default robot, 1 and 2 are the two named variants.
	/// </summary>
	public GameObject[] allRobots;
	/// <summary>
	/// Level numbers start at 1, so level n is allLevels[n - 1].
	/// </summary>
	public GameObject[] allLevels;

	[Header("Robot 1")]
	public GameObject player;


	[Header("Car")]
	public GameObject _Car;
	
	[Header("Car Camera")]
	public GameObject camera_Car;
	
	
	/// <summary>
	/// Animator of the active robot, set once in EnableSelectedRobot and used by every action
	/// trigger.
	/// </summary>
	Animator anim;

	[Header("Bullet and Grenade")]
	public GameObject bullet;
	public GameObject gernadeMissile;


	[Header("Robot Bullet Spawn Points")]
	public GameObject rightBulletPoint;
	public GameObject leftBulletPoint;

	/// <summary>
	/// Speed multiplier for every projectile; the direction comes from the main camera or the car's
	/// forward axis.
	/// </summary>
	public float bulletForce;

	[Header("Car Bullet Spawn Points")]
	public GameObject rightBulletPointCar;
	public GameObject leftBulletPointCar;
	public GameObject btnBulletFire , btnMissileFire;

	[Header("UI Panels")]
	public GameObject btnTransform;
	public GameObject objectivePanel;
	public GameObject hudPanel ;
	public GameObject pausePanel;
	public GameObject missionCompletePanel;
	public GameObject failedPanel;
	public GameObject RobotControllerUI;
	public GameObject carControllerUI;
	public GameObject rateUsPanel;

	public GameObject messagePanel;
	public GameObject bombPurchasedPanel;

	public Text mesgLabel;

	public Text totalGrenadeLabel;

	[Header("Enemy Health Bars")]
	public GameObject enemyHealthBarBG;
	public Image enemyHealthBarFiller;

	[Header("Transformation Effects")]
	public GameObject[] trnasformationEffects ;

	/// <summary>
	/// In-memory copy of the "TotalBomb" preference; each change is written back and shown on
	/// totalGrenadeLabel.
	/// </summary>
	int totalGrenade ;

	public string AppleAppId ;

	void Awake()
	{


		// The name is matched by substring in EnableSelectedRobot, so the default "Cyber" falls
		// through to allRobots[0].
		string selectedRobotName = PlayerPrefs.GetString("SelectedRobotName","Cyber");
		print("Selected Player Name "+selectedRobotName);
		EnableSelectedRobot(selectedRobotName);


		// A player with no saved value starts with 3 grenades.
		totalGrenade = PlayerPrefs.GetInt("TotalBomb",3);
		totalGrenadeLabel.text = totalGrenade.ToString();


		if (_instance == null)
		{
			
			_instance = this;	
		}
		else if (_instance != this)
		{
			Destroy (gameObject);
		}	
 
	}

	void EnableSelectedRobot(string name)
	{
		
		// The checks run in order, so a name containing both "BlueRobot" and "YellowRobot" selects
		// index 1.
		if(name.Contains("BlueRobot"))
		{
			
			player = allRobots[1];
		}
		else if(name.Contains("YellowRobot"))
		{
			
			player = allRobots[2];
		}
		else
		{
			
			player = allRobots[0];
		}

		player.SetActive(true);
		// Later calls such as Punch and Fire use this animator, so it has to be set before any
		// action button is pressed.
		anim = player.GetComponent<Animator>();
	}

	public Animator GetCurrentPlayerAnimator()
	{
		return anim;
	}

	void Start () {
		// Every level object starts switched off; the saved one ("SelectedLevel", 1 when none) runs.
		allLevels[PlayerPrefs.GetInt("SelectedLevel",1) - 1].SetActive(true);
	}
	

	void Update () {

	}

	public void Punch()
	{
		// The integer Random.Range excludes its upper bound, so this fires either "Punch1" or
		// "Punch2".
		anim.SetTrigger("Punch"+Random.Range(1,3));
		SoundPlayerScript.instance.Play_PunChAndKickSound();
	}

	public void Kick()
	{
		anim.SetTrigger("Kick"+Random.Range(1,3));
		SoundPlayerScript.instance.Play_PunChAndKickSound();
	}

	public void Jump()
	{
		SoundPlayerScript.instance.Play_JumpSound();
		anim.SetTrigger("Jump");
		
	}

	public void Fire()
	{
		// The flag stays set until EnableButtonAfter clears it one second later.
		ButtonClicks.isFireBtnPressed = true ;
		anim.SetTrigger("Fire");

		btnBulletFire.SetActive(false);

		// Invoke runs on scaled time, so a pause (timeScale 0) delays the re-enable until time
		// runs again.
		Invoke("EnableButtonAfter",1f);

		StartCoroutine(fireBullet());
	}

	void EnableButtonAfter()
	{
		btnBulletFire.SetActive(true);
		ButtonClicks.isFireBtnPressed = false ;
	}

	IEnumerator fireBullet()
	{
		// The first shot comes after 0.3 s and the seventh after 0.9 s, so the volley ends before
		// the button comes back at 1 s.
		yield return new WaitForSeconds(0.3f);
		for (int i = 0; i < 7; i++)
		{
			
			// Each call spawns two bullets, so a volley fires 14.
			startFiring();
			yield return new WaitForSeconds(0.1f);
		}
		
	}

	void startFiring()
	{
		SoundPlayerScript.instance.Play_BulletShootSound();

		// Spawn points are looked up by tag on every shot rather than through the
		// rightBulletPoint/leftBulletPoint fields, so the tagged objects must exist while firing.
		GameObject leftMissilePoint = GameObject.FindGameObjectWithTag("leftMissilePoint");
		GameObject rightMissilePoint = GameObject.FindGameObjectWithTag("rightMissilePoint");
		
		GameObject instantiatedBullet = Instantiate(bullet,leftMissilePoint.transform.position,leftMissilePoint.transform.rotation);
		GameObject leftBullet = Instantiate(bullet,rightMissilePoint.transform.position,rightMissilePoint.transform.rotation);

		// Both bullets get the camera's forward direction rather than their spawn rotation, so
		// they fly parallel to where the view points.
		instantiatedBullet.GetComponentInChildren<Rigidbody>().velocity =  Camera.main.transform.forward * bulletForce;
		leftBullet.GetComponentInChildren<Rigidbody>().velocity =  Camera.main.transform.forward * bulletForce;
		
		
	}

	public void GernadeFire()
	{
		
		// World-space offset: 0.1 to the side and 1 unit up from the robot's pivot.
		Vector3 offset = new Vector3(.1f,1,0);
		GameObject instantiatedBullet = Instantiate(gernadeMissile,player.transform.position+offset,rightBulletPoint.transform.rotation);
		instantiatedBullet.GetComponentInChildren<Rigidbody>().velocity =  Camera.main.transform.forward * bulletForce;
	}

	public void TransformFromOneToAnother()
	{
		SoundPlayerScript.instance.Play_TransformationSound();
		
		// The robot being active in the hierarchy means robot mode; anything else is treated as
		// car mode.
		bool isRobotActive = isRobotEnabled();

		if(isRobotActive)
		{
			CarEnabling();
		}
		else
		{
			RobotEnabling();


		}
	}

	bool isRobotEnabled()
	{
		if(player.activeInHierarchy)
			return true ;

		return false ;
	}

	void CarEnabling()
	{
		GameObject cTransform = Instantiate(trnasformationEffects[0],player.transform.position,Quaternion.identity);
		GameObject pSmoke = Instantiate(trnasformationEffects[1],player.transform.position,Quaternion.identity);
		
		_Car.SetActive(true);
		print(player.transform.name );

		// The robot's object name is passed so the car's texture matches the robot that was
		// chosen.
		_Car.GetComponent<ChangingCarTexture>().ChangeTexture(player.transform.name);
		
		// The car takes the robot's position while the robot is still active but gets a level
		// rotation, so it always appears upright.
		_Car.transform.position = player.transform.position ;

		_Car.transform.rotation = Quaternion.identity ;
		// Deactivating the robot makes isRobotEnabled return false, so the next transform call
		// goes to RobotEnabling.
		player.SetActive(false);

		camera_Car.SetActive(true);
		carControllerUI.SetActive(true);
		RobotControllerUI.SetActive(false);
		
	}

	void RobotEnabling()
	{
		GameObject cTransform = Instantiate(trnasformationEffects[0],_Car.transform.position,Quaternion.identity);
		GameObject pSmoke = Instantiate(trnasformationEffects[1],_Car.transform.position,Quaternion.identity);
		
		player.SetActive(true);
		// The robot copies both position and rotation from the car, so it faces where the car was
		// heading.
		player.transform.position = _Car.transform.position ;
		player.transform.rotation = _Car.transform.rotation;

		_Car.SetActive(false);

		camera_Car.SetActive(false);
		
		carControllerUI.SetActive(false);
		RobotControllerUI.SetActive(true);
	}


	public void Fire_Car()
	{
		
		StartCoroutine(fireBulletFromCar());
		
	}

	IEnumerator fireBulletFromCar()
	{
		yield return new WaitForSeconds(0.3f);
		for (int i = 0; i < 7; i++)
		{
			
			startFiringFromCar();
			yield return new WaitForSeconds(0.1f);
		}
		
	}

	void startFiringFromCar()
	{
		SoundPlayerScript.instance.Play_BulletShootSound();
		GameObject instantiatedBullet = Instantiate(bullet,rightBulletPointCar.transform.position,rightBulletPointCar.transform.rotation);
		GameObject leftBullet = Instantiate(bullet,leftBulletPointCar.transform.position,leftBulletPointCar.transform.rotation);

		// Car bullets follow the car's forward axis, not the camera's.
		instantiatedBullet.GetComponentInChildren<Rigidbody>().velocity =  _Car.transform.forward * bulletForce;
		leftBullet.GetComponentInChildren<Rigidbody>().velocity =  _Car.transform.forward * bulletForce;

	}

	// ==== HUD PANEL BUTTON FUNCTIONS ==========

	public void Pause()
	{
		// Started by name so that Resume can stop it with StopCoroutine by the same name.
		StartCoroutine("ShowUnityAdds");
		SoundPlayerScript.instance.PlayButtonClickSound();
		hudPanel.SetActive(false);
		pausePanel.SetActive(true);
		// A timeScale of 0 freezes physics, Invoke timers and WaitForSeconds; the ad coroutine
		// still advances because it yields null each frame.
		Time.timeScale = 0 ;
		Advertisement.Initialize(UtilityClass.android_UnityID, false);
	}

	IEnumerator ShowUnityAdds()
	{
		print("Unityad");
		// Polls once per frame until an ad is ready; Initialize in Pause or Missile starts the
		// loading.
		while (!Advertisement.IsReady())
        {
            yield return null;
        }

        Advertisement.Show();
        
	}

	// ==== Pause PANEL BUTTON FUNCTIONS ==========

	public void Resume()
	{
		
		SoundPlayerScript.instance.PlayButtonClickSound();
		StopCoroutine("ShowUnityAdds");
		Time.timeScale = 1 ;
		hudPanel.SetActive(true);
		pausePanel.SetActive(false);
	}

	public void Replay()
	{
		SoundPlayerScript.instance.PlayButtonClickSound();
		Time.timeScale = 1 ;
		// timeScale is global and carries across scene loads, so it is reset to 1 before reloading
		// the current scene.
		Application.LoadLevel(Application.loadedLevel);
	}

	public void Home()
	{
		SoundPlayerScript.instance.PlayButtonClickSound();
		Time.timeScale = 1 ;
		MenuHandler.isNextChapterCalled = false ;
		Application.LoadLevel("MenuScene");
	}

	// ==== MISSION COMPLETE PANEL BUTTON FUNCTIONS ==========
	public void Next()
	{
		SoundPlayerScript.instance.PlayButtonClickSound();
		int currentLevel = PlayerPrefs.GetInt("SelectedLevel",1);
		// Example: finishing level 2 stores 3, so the next game scene's Start activates
		// allLevels[2].
		currentLevel++;
		PlayerPrefs.SetInt("SelectedLevel",currentLevel);
		MenuHandler.isNextChapterCalled = true ;
		Application.LoadLevel("MenuScene");
	}

	public void Ok()
	{
		SoundPlayerScript.instance.PlayButtonClickSound();
		messagePanel.SetActive(false);
	}


	public void Missile()
	{
		Advertisement.Initialize(UtilityClass.android_UnityID, false);
		// With no grenades left, time is frozen and the purchase panel opens; WatchVideo or
		// CancelWatchVideoPanel set time running again.
		if(totalGrenade>0)
		{
			
			anim.SetTrigger("Gernade");
			btnMissileFire.SetActive(false);
			// The 0.5 s delay lets the "Gernade" animation start before the projectile spawns.
			Invoke("MissileFireNow",0.5f);
		}
		else
		{
			
			Time.timeScale = 0 ;
			bombPurchasedPanel.SetActive(true);
		}
	}

	void MissileFireNow()
	{
		// The missile button returns 2 s after launch, which is 2.5 s after the press.
		Invoke("ActiveMissileBtn",2f);
		totalGrenade --;
		PlayerPrefs.SetInt("TotalBomb",totalGrenade);
		totalGrenadeLabel.text = totalGrenade.ToString();

		Vector3 offset = new Vector3(.1f,1,0);
		GameObject instantiatedBullet = Instantiate(gernadeMissile,player.transform.position+offset,Quaternion.identity);
		instantiatedBullet.GetComponent<Rigidbody>().velocity =  Camera.main.transform.forward * bulletForce;
	}

	void ActiveMissileBtn()
	{
		btnMissileFire.SetActive(true);
	}

	public void WatchVideo()
	{
		// Undoes the freeze set by Missile when it opened the purchase panel.
		Time.timeScale = 1 ;
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			bombPurchasedPanel.SetActive(false);
			messagePanel.SetActive(true);
			mesgLabel.text = "You dont have internet . Connect your device to internet to get Missiles";
		}
		else
		{
			// Yields 1 or 2 with even odds. On 2 a plain ad is queued and the grenades are granted
			// at once; on 1 they arrive only if the rewarded ad finishes.
			int adsRandom = Random.Range (1, 3);
			if (adsRandom == 2) {
				StartCoroutine (ShowUnityAdds ());
				increamentBomb ();	
			} else {
				ShowAd("rewardedVideo");	
			}
			SoundPlayerScript.instance.PlayButtonClickSound();
		}
	}

	public void CancelWatchVideoPanel()
	{
		Time.timeScale = 1 ;
		SoundPlayerScript.instance.PlayButtonClickSound();
		bombPurchasedPanel.SetActive(false);
	}
	

	public void Ok_obj()
	{
		Time.timeScale = 1 ;
		// Player input is switched on here, when the objective panel is closed.
		player.GetComponent<FPSInputController>().enabled = true ;
		objectivePanel.SetActive(false);
	}

	public void Rate()
	{
		SoundPlayerScript.instance.PlayButtonClickSound();
		// On any other platform no page opens and the panel just closes.
		if (Application.platform == RuntimePlatform.Android) {
                Application.OpenURL ("https://play.google.com/store/apps/details?id=" + Application.identifier);
         }
        else if (Application.platform == RuntimePlatform.IPhonePlayer) {
                Application.OpenURL ("http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=" + AppleAppId + "&pageNumber=0&sortOrdering=2&type=Purple+Software&mt=8");
        	}
		
		rateUsPanel.SetActive(false);
	}

	public void NotNow()
	{
		SoundPlayerScript.instance.PlayButtonClickSound();
		rateUsPanel.SetActive(false);
	}

	/////////// Unity Rewarded ADS /////////
	 public void ShowAd(string zone = "")
     {
         // An empty zone becomes null, which asks Unity Ads for the default placement.
         if (string.Equals(zone, string.Empty)) zone = null;
 
         ShowOptions options = new ShowOptions();
         options.resultCallback = AdCallbackhandler;
         // If no ad is ready, nothing is shown and the callback never runs, so no grenades are
         // added.
         if (Advertisement.IsReady(zone)) Advertisement.Show(zone, options);
     }
 
     private void AdCallbackhandler(ShowResult result)
     {            
         switch (result)
         {
             // Only a finished ad grants grenades; skipped or failed ads just log.
             case ShowResult.Finished:
                 Debug.Log("Ad Finished. Rewarding player by adding bombs...");
                 increamentBomb();
                 break;
             case ShowResult.Skipped:
                 Debug.Log("Ad skipped. Son, I am dissapointed in you");
                 break;
             case ShowResult.Failed:
                 Debug.Log("I swear this has never happened to me before");
                 break;
         }
     }
     
     IEnumerator WaitForAd()
     {
         // Saves the current scale so it can be restored after the ad, then waits one frame before
         // checking whether the ad is still showing.
         float currentTimeScale = Time.timeScale;
         Time.timeScale = 0f;
 
         yield return null;
 
         while (Advertisement.isShowing)
             yield return null;
 
         Time.timeScale = currentTimeScale;
     }

	void increamentBomb()
	{
		// Reads with no default, so a missing key counts as 0 and the player ends up with 2.
		// Example: 1 stored becomes 3, and that value is saved and displayed.
		totalGrenade =PlayerPrefs.GetInt("TotalBomb");
		totalGrenade = totalGrenade + 2;
		totalGrenadeLabel.text = totalGrenade.ToString();
		PlayerPrefs.SetInt("TotalBomb",totalGrenade);

		bombPurchasedPanel.SetActive(false);
	}

}
