/*
 * Exercises gameplay-scene behaviour: robot choice from saved prefs, control scheme by platform,
 * attack triggers, timed gun and missile fire, missile stock and rewarded video, robot-car
 * transformation and car flight, the pause and rating panels, and win/loss payouts. Tests either
 * use the default scene or call Load with a callback that seeds PlayerPrefs or Application state
 * before startup. They then step time with Frame or Run and check scene objects, Animator
 * parameters, prefs and spawned-object counts.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
	/// <summary>
	/// Reads the Animator of whatever object controller.player refers to at the time of each
	/// access.
	/// </summary>
	Animator Anim { get { return controller.player.GetComponent<Animator>(); } }

	[Fact]
	public void Job01_MissionStartActivatesSavedRobotAndShowsSavedMissiles()
	{
		Assert.True(scene.robots[0].activeSelf);
		Load(() => { PlayerPrefs.SetString("SelectedRobotName", "YellowRobot"); PlayerPrefs.SetInt("TotalBomb", 5); });
		// YellowRobot is the third entry of scene.robots, so only that one is active.
		Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(scene.robots, r => r.activeSelf));
		Assert.Equal("5", controller.totalGrenadeLabel.text);
		// The default platform uses button-driven movement; the editor platform switches to the
		// keyboard animator instead.
		Assert.True(scene.manager.GetComponent<ControlByRunWalkBtn>().enabled);
		Assert.False(scene.manager.GetComponent<RobotControllerAnimator>().enabled);
	}

	[Fact]
	public void RunningPlatformPicksKeyboardInEditorAndDrivesIsWalk()
	{
		Load(() => Application.platform = RuntimePlatform.WindowsEditor);
		Assert.True(scene.manager.GetComponent<RobotControllerAnimator>().enabled);
		EngineHost.SetAxis("Vertical", 1);
		Frame();
		Assert.True(Anim.GetBool("isWalk"));
	}

	[Fact]
	public void Job02_PunchKickJumpSetTriggersWithSound()
	{
		controller.Punch();
		controller.Kick();
		controller.Jump();
		// Punch and kick each pick one of two triggers, so either one is accepted; each of the
		// three actions plays one clip.
		Assert.True(Anim.GetBool("Punch1") || Anim.GetBool("Punch2"));
		Assert.True(Anim.GetBool("Kick1") || Anim.GetBool("Kick2"));
		Assert.True(Anim.GetBool("Jump"));
		Assert.Equal(3, Audio.playedClips.Count);
	}

	[Fact]
	public void Job03_GunFiresSevenPairsFromTaggedPointsAlongSavedRobotsCameraThenCarBurstAlongCar()
	{
		Load(() => PlayerPrefs.SetString("SelectedRobotName", "BlueRobot"));
		// Turned 90 degrees so that bullets travel along +x at 50 units per second.
		scene.startPoint.transform.rotation = Quaternion.Euler(0, 90, 0);
		controller.Fire();
		Assert.True(Anim.GetBool("Fire"));
		Assert.False(scene.btnBulletFire.activeSelf);
		Assert.True(ButtonClicks.isFireBtnPressed);
		Run(0.28f);
		// Firing is delayed: nothing has spawned at 0.28 s, and by 1.08 s there are 14 bullets,
		// seven pairs from the tagged missile points.
		Assert.Equal(0, Count<BulletCollision>());
		Run(0.8f);
		BulletCollision[] shots = Object.FindObjectsOfType<BulletCollision>();
		Assert.Equal(14, shots.Length);
		Near(GameObject.FindGameObjectWithTag("leftMissilePoint").transform.position, shots[0].transform.position);
		Near(new Vector3(50, 0, 0), shots[0].GetComponent<Rigidbody>().velocity);
		Assert.True(scene.btnBulletFire.activeSelf);
		// The fire button and the pressed flag are restored once the burst ends.
		Assert.False(ButtonClicks.isFireBtnPressed);

		scene.car.transform.rotation = Quaternion.Euler(0, 90, 0);
		controller.Fire_Car();
		Run(1.05f);
		// The car burst adds another 14, also travelling along the car's forward direction.
		Assert.Equal(28, Count<BulletCollision>());
		Near(new Vector3(50, 0, 0), Object.FindObjectsOfType<BulletCollision>()[27].GetComponent<Rigidbody>().velocity);
	}

	[Fact]
	public void Job04_MissileFiresOneFromStockAndGernadeFireThrowsAtOnce()
	{
		controller.Missile();
		Assert.True(Anim.GetBool("Gernade"));
		Assert.False(scene.btnMissileFire.activeSelf);
		Run(0.52f);
		// The missile spawns after about half a second and the stock drops to 2, with the label
		// updated to match.
		Assert.Equal(1, Count<GrenadeCollision>());
		Assert.Equal(2, PlayerPrefs.GetInt("TotalBomb"));
		Assert.Equal("2", controller.totalGrenadeLabel.text);
		Run(1.9f);
		Assert.False(scene.btnMissileFire.activeSelf);
		Run(0.2f);
		// The button comes back between 2.42 s and 2.62 s after firing; GernadeFire spawns at once
		// with no delay.
		Assert.True(scene.btnMissileFire.activeSelf);
		controller.GernadeFire();
		Assert.Equal(2, Count<GrenadeCollision>());
	}

	[Fact]
	public void Job05_WatchVideoWithInternetGrantsTwoMissiles()
	{
		Load(() => { PlayerPrefs.SetInt("TotalBomb", 0); Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; });
		controller.Missile();
		// With no stock, Missile opens the purchase panel; with a network connection, the video
		// grants 2, closes the panel and resumes time.
		controller.WatchVideo();
		Assert.Equal(2, PlayerPrefs.GetInt("TotalBomb"));
		Assert.Equal("2", controller.totalGrenadeLabel.text);
		Assert.False(scene.bombPurchasedPanel.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void MissilesRunOutStopTimeAndVideoWithoutInternetShowsMessageAndGrantsNothing()
	{
		Load(() => PlayerPrefs.SetInt("TotalBomb", 0));
		controller.Missile();
		Run(1);
		Assert.Equal(0, Count<GrenadeCollision>());
		// An empty stock spawns nothing and freezes time behind the purchase panel.
		Assert.Equal(0, Time.timeScale);
		Assert.True(scene.bombPurchasedPanel.activeSelf);
		controller.WatchVideo();
		Assert.True(scene.messagePanel.activeSelf);
		// Without internet the video shows a message and grants nothing, but time still resumes;
		// cancelling the panel also resumes time.
		Assert.Contains("internet", controller.mesgLabel.text);
		Assert.Equal(0, PlayerPrefs.GetInt("TotalBomb"));
		Assert.Equal(1, Time.timeScale);
		controller.Missile();
		controller.CancelWatchVideoPanel();
		Assert.Equal(1, Time.timeScale);
		Assert.False(scene.bombPurchasedPanel.activeSelf);
	}

	[Fact]
	public void Job06_ManagerTurnsRobotIntoPaintedCarAndBack()
	{
		Load(() => PlayerPrefs.SetString("SelectedRobotName", "BlueRobot"));
		GameObject robot = scene.robots[1];
		robot.transform.position = new Vector3(3, 0, 4);
		// The car appears at the robot's spot, painted for the saved colour, and each switch
		// spawns two particle effects (2, then 4).
		controller.TransformFromOneToAnother();
		Assert.True(scene.car.activeSelf && scene.carCamera.activeSelf && scene.carControllerUI.activeSelf);
		Assert.False(robot.activeSelf || scene.robotControllerUI.activeSelf);
		Near(robot.transform.position, scene.car.transform.position);
		Assert.Equal("BlueCar", scene.car.GetComponent<ChangingCarTexture>().myMaterial.mainTexture.name);
		Assert.Equal(2, Count<CFX_AutoDestructShuriken>());

		scene.car.transform.position = new Vector3(7, 1, 7);
		scene.car.transform.rotation = Quaternion.Euler(0, 45, 0);
		controller.TransformFromOneToAnother();
		Assert.True(robot.activeSelf && scene.robotControllerUI.activeSelf);
		Assert.False(scene.car.activeSelf || scene.carCamera.activeSelf || scene.carControllerUI.activeSelf);
		// Switching back moves the robot to the car's position and yaw.
		Near(new Vector3(7, 1, 7), robot.transform.position);
		Assert.Equal(45, robot.transform.eulerAngles.y, 3);
		Assert.Equal(4, Count<CFX_AutoDestructShuriken>());
	}

	[Fact]
	public void Job07_TransformManagerSwitchesFormAndCameraFollows()
	{
		// The existing camera is untagged so the new object becomes Camera.main; its follower is
		// retargeted to whichever form is active.
		Camera.main.tag = "Untagged";
		GameObject view = Make("Main Camera", Vector3.zero, "MainCamera");
		view.AddComponent<Camera>();
		view.AddComponent<SmoothFollowAdvanced>().target = scene.robots[0].transform;
		TransformManager manager = new GameObject("TransformManager").AddComponent<TransformManager>();
		manager.car = scene.car;
		manager.robot = scene.robots[0];
		manager.trnasformationEffects = new[] { scene.transformEffect, scene.smoke };
		scene.robots[0].transform.position = new Vector3(2, 0, 2);
		manager.TransformFromOneToAnother();
		Assert.True(scene.car.activeSelf);
		Assert.False(scene.robots[0].activeSelf);
		Near(new Vector3(2, 0, 2), scene.car.transform.position);
		Assert.Same(scene.car.transform, Camera.main.GetComponent<SmoothFollowAdvanced>().target);
		manager.TransformFromOneToAnother();
		Assert.True(scene.robots[0].activeSelf);
		Assert.False(scene.car.activeSelf);
		Assert.Same(scene.robots[0].transform, Camera.main.GetComponent<SmoothFollowAdvanced>().target);
	}

	[Fact]
	public void Job08_CarIsKinematicAtFirstRisesDrivesAndFliesUpAndDown()
	{
		CarController car = scene.car.GetComponent<CarController>();
		controller.TransformFromOneToAnother();
		// The car stays kinematic after transforming and is released by 2.2 s, settling at a
		// height of 1.0 to 1.02.
		Assert.True(scene.car.GetComponent<Rigidbody>().isKinematic);
		Run(2.2f);
		Assert.False(scene.car.GetComponent<Rigidbody>().isKinematic);
		Assert.Same(scene.car, scene.score.currentActivePlayer);
		Assert.InRange(scene.car.transform.position.y, 1f, 1.02f);
		EngineHost.SetAxis("Vertical", 1);
		Run(1);
		// A vertical axis of 1 for one second moves the car about 10 units along z.
		Assert.Equal(10, scene.car.transform.position.z, 1);
		EngineHost.SetAxis("Vertical", 0);
		car.Up(true);
		Run(1);
		car.Up(false);
		Assert.Equal(1.5f, scene.car.transform.position.y, 1);
		// One second of Up lifts the car to about 1.5 and sets both particle systems'
		// gravityModifier to 0.5; five seconds of Down lower it to about 0.17 with gravity 0.
		Assert.Equal(0.5f, car.p.gravityModifier, 2);
		Assert.Equal(car.p.gravityModifier, car.p2.gravityModifier);
		car.Down(true);
		Run(5);
		Assert.InRange(scene.car.transform.position.y, 0.16f, 0.178f);
		Assert.Equal(0, car.p.gravityModifier, 2);
	}

	[Fact]
	public void Job09_PauseMenuButtons()
	{
		controller.Pause();
		Assert.False(scene.hud.activeSelf);
		Assert.True(scene.pausePanel.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Frame();
		// The advert is shown on the frame after pausing.
		Assert.Contains("Advertisement shown", Printed);
		controller.Resume();
		Assert.True(scene.hud.activeSelf);
		Assert.False(scene.pausePanel.activeSelf);
		Assert.Equal(1, Time.timeScale);

		Application.loadedLevel = 2;
		Time.timeScale = 0;
		controller.Replay();
		// Replay reloads the current level index and restores time.
		Assert.Contains("LoadLevel 2", Printed);
		Assert.Equal(1, Time.timeScale);
		controller.Next();
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedLevel"));
		// Next stores SelectedLevel 2, sets the static flag and loads the menu; Home clears the
		// flag.
		Assert.True(MenuHandler.isNextChapterCalled);
		Assert.Equal("MenuScene", Application.loadedLevelName);
		controller.Home();
		Assert.False(MenuHandler.isNextChapterCalled);

		scene.messagePanel.SetActive(true);
		controller.Ok();
		Assert.False(scene.messagePanel.activeSelf);
		Time.timeScale = 0;
		// Ok_obj re-enables input, hides the objective panel and resumes time.
		controller.Ok_obj();
		Assert.True(controller.player.GetComponent<FPSInputController>().enabled);
		Assert.False(scene.objectivePanel.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Job10_RateOpensStorePageOnPhonesOnlyAndClosesPanel()
	{
		scene.rateUsPanel.SetActive(true);
		controller.Rate();
		// On the default platform Rate opens nothing but still closes the panel; Android and
		// iPhone each open their store page.
		Assert.Null(Application.openedURL);
		Assert.False(scene.rateUsPanel.activeSelf);
		Application.platform = RuntimePlatform.Android;
		controller.Rate();
		Assert.Equal("https://play.google.com/store/apps/details?id=" + Application.identifier, Application.openedURL);
		Application.platform = RuntimePlatform.IPhonePlayer;
		controller.Rate();
		Assert.Contains("id=0&", Application.openedURL);
		scene.rateUsPanel.SetActive(true);
		controller.NotNow();
		Assert.False(scene.rateUsPanel.activeSelf);
	}

	[Fact]
	public void Job11_WinPaysOnceUnlocksAndShowsInterstitialLater()
	{
		Load(() => PlayerPrefs.SetInt("SelectedLevel", 3));
		Run(1.1f);
		// At level 3 an interstitial is ready 1.1 s after loading.
		Assert.True(AdMob.isInterstitalReady());
		scene.score.currentActivePlayer = scene.robots[0];
		scene.score._enemyTargetReference = Make("Target", new Vector3(0, 0, 12.9f));
		Frame();
		// 12.9 units to the target is displayed as 12m.
		Assert.Equal("12m", scene.score.distanceLabel.text);

		scene.score.YouWin();
		Assert.False(scene.hud.activeSelf || scene.robotControllerUI.activeSelf || scene.carControllerUI.activeSelf);
		Assert.False(controller.player.GetComponent<FPSInputController>().enabled);
		Assert.True(scene.missionCompletePanel.activeSelf);
		// A win hides all control UI, disables input, pays 100 coins and records the selected
		// level as cleared.
		Assert.Equal(100, PlayerPrefs.GetInt("EarnedCoins"));
		Assert.Equal(3, PlayerPrefs.GetInt("NoOfLevelsCleared"));
		Run(0.4f);
		Assert.True(AdMob.isInterstitalReady());
		Run(0.2f);
		// The interstitial is shown between 0.4 s and 0.6 s after the win.
		Assert.False(AdMob.isInterstitalReady());
		Assert.Contains("AdMob interstitial shown", Printed);
		scene.score.YouWin();
		scene.score.YouLose();
		Assert.False(scene.failedPanel.activeSelf);
		// A second win and a later loss change nothing once the result is settled.
		Assert.Equal(100, PlayerPrefs.GetInt("EarnedCoins"));
	}

	[Fact]
	public void LossOpensFailedPanelAndLaterWinPaysNothing()
	{
		scene.score.YouLose();
		Assert.True(scene.failedPanel.activeSelf);
		scene.score.YouWin();
		// After a loss, a win neither opens its panel nor pays.
		Assert.False(scene.missionCompletePanel.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("EarnedCoins"));
	}
}
