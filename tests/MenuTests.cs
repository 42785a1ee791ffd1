/*
 * Exercises menu-scene behaviour: level locks and staggered level buttons, the scrolling menu
 * camera, the store's unpaid and paid purchase paths, the sound hub singleton, small effect
 * components, touch forwarding, the notification button and level selection. Each test builds
 * objects with Make, adds the component under test, then steps the engine with Frame or
 * Run(seconds) so startup, Update and timed work happen before asserting. Results are read from
 * shared state (PlayerPrefs, static flags, and the Audio and Printed records) rather than from
 * return values.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
	/// <summary>
	/// Counts OnMouseDown calls so the touch test can prove that exactly one synthetic click
	/// reached the collider.
	/// </summary>
	class Tapped : MonoBehaviour
	{
		public int taps;
		void OnMouseDown() { taps++; }
	}

	GameObject[] Objects(int count)
	{
		// Objects(3) yields Item0, Item1 and Item2, all at the origin, used as lock or button
		// arrays.
		return Enumerable.Range(0, count).Select(i => Make("Item" + i, Vector3.zero)).ToArray();
	}

	LockerUnlockerChecker Locks(int cleared, int count)
	{
		// The cleared count and the lock array must both be in place before Frame, because the
		// assertions rely on the checker reading them during that frame.
		PlayerPrefs.SetInt("NoOfLevelsCleared", cleared);
		LockerUnlockerChecker locks = Make("Locks").AddComponent<LockerUnlockerChecker>();
		locks.alLocks = Objects(count);
		Frame();
		return locks;
	}

	[Fact]
	public void Job34_ClearedLevelsUnlockAndLevelButtonsAppearOneByOne()
	{
		// Worked case: 2 levels cleared with 4 locks hides indices 0 to 2 and leaves index 3, so
		// locks up to and including the cleared count are removed.
		Assert.Equal(new[] { false, false, false, true }, Locks(2, 4).alLocks.Select(l => l.activeSelf));
		// Created inactive so every button can be hidden before the component sees its first
		// enable; activating the menu starts the reveal.
		GameObject menu = Make("LevelMenu", Vector3.zero, "Untagged", false);
		LevelsAPearAI levels = menu.AddComponent<LevelsAPearAI>();
		levels.allLevelsBtn = Objects(3);
		foreach (GameObject b in levels.allLevelsBtn) b.SetActive(false);
		menu.SetActive(true);
		// The first button appears at once and the second after 0.2 s; each reveal plays one
		// levelAppear clip, hence two.
		Assert.Equal(new[] { true, false, false }, levels.allLevelsBtn.Select(b => b.activeSelf));
		Run(0.2f);
		Assert.Equal(new[] { true, true, false }, levels.allLevelsBtn.Select(b => b.activeSelf));
		Assert.Equal(2, Audio.playedClips.Count(c => c.name == "levelAppear"));
		menu.SetActive(false);
		// Deactivating the menu hides every button again.
		Assert.DoesNotContain(true, levels.allLevelsBtn.Select(b => b.activeSelf));
	}

	[Fact]
	public void AllTwelveLevelsClearedUnlockEveryLockButTheThirteenth()
	{
		// Per the cleared-plus-one rule, 12 cleared would also remove index 12, but that lock
		// stays, so unlocking stops at the first twelve.
		Assert.DoesNotContain(true, Locks(12, 12).alLocks.Select(l => l.activeSelf));
		Assert.True(Locks(12, 13).alLocks[12].activeSelf);
	}

	[Fact]
	public void Job35_MenuCameraScrollsAtSliderSpeedAndWrapsPast112()
	{
		// Worked numbers: a slider value of -2 moves the camera +2 units per second, so 110
		// becomes 111 after 0.5 s and passes 112 after 0.6 s more, wrapping back into 0 to 1.
		GameObject cam = Make("MenuCamera", new Vector3(110, 1, 0));
		CameraScroll scroll = cam.AddComponent<CameraScroll>();
		scroll.speedSlider = cam.AddComponent<Slider>();
		Frame();
		scroll.speedSlider.value = -2;
		// moveSpeed follows the slider without another frame being run.
		Assert.Equal(-2, scroll.moveSpeed);
		Run(0.5f);
		Assert.Equal(111, cam.transform.position.x, 1);
		Run(0.6f);
		Assert.InRange(cam.transform.position.x, 0, 1);
	}

	Purchaser Store()
	{
		Purchaser store = Make("Store").AddComponent<Purchaser>();
		Make("Handler").AddComponent<MenuHandler>();
		// This frame lets the purchaser initialise; the next-but-one test skips it to hit the
		// uninitialised path.
		Frame();
		return store;
	}

	[Fact]
	public void Job36_StoreSellsOnlyWhenPaidAndRestoresOnApple()
	{
		Purchaser store = Store();
		store.BuyAdsRemove();
		store.BuyPackage2();
		// Before the paid flag is set, both purchases fail and write neither the ads flag nor any
		// coins.
		Assert.Contains("OnPurchaseFailed", Printed);
		Assert.False(PlayerPrefsHandler.GetBool("isAdsRemoved", false));
		Assert.Equal(0, PlayerPrefs.GetInt("EarnedCoins"));
		UnityEngine.Purchasing.UnityPurchasing.SetPaidForTests(true);
		store.BuyAdsRemove();
		store.BuyPackage2();
		store.BuyPackage3();
		Assert.True(PlayerPrefsHandler.GetBool("isAdsRemoved", false));
		// The two coin packages together add 7000.
		Assert.Equal(7000, PlayerPrefs.GetInt("EarnedCoins"));
		Application.platform = RuntimePlatform.IPhonePlayer;
		// Restoring proceeds only on the iPhone platform; the default platform prints the
		// unsupported message instead.
		store.RestorePurchases();
		Assert.Contains("RestorePurchases continuing: True", Printed);
		store.Home();
		// Home loads scene index 1.
		Assert.Equal(1, Application.loadedLevel);
		Make("InApp").AddComponent<in_app_Script>().Buy_Button();
		Assert.Contains("uy", Printed);
	}

	[Fact]
	public void StoreNotYetInitializedAndRestoreElsewhereDoNothing()
	{
		Purchaser store = Make("Store").AddComponent<Purchaser>();
		UnityEngine.Purchasing.UnityPurchasing.SetPaidForTests(true);
		// With no frame run yet, buy and restore both report the store as not initialised, even
		// though payment would succeed.
		store.BuyAdsRemove();
		store.RestorePurchases();
		Assert.Contains("Not initialized", Printed);
		Assert.False(PlayerPrefsHandler.GetBool("isAdsRemoved", false));
		Frame();
		store.RestorePurchases();
		Assert.Contains("Not supported on this platform", Printed);
	}

	[Fact]
	public void AdsRemovedOnlyThroughPaidStoreSkipTheInterstitial()
	{
		Load(() =>
		{
			UnityEngine.Purchasing.UnityPurchasing.SetPaidForTests(true);
			// Ad removal is bought inside Load's callback so the flag is already stored when the
			// gameplay scene starts.
			Store().BuyAdsRemove();
		});
		Run(1.1f);
		scene.score.YouWin();
		Run(1);
		// The interstitial is still ready after a win, i.e. it was never shown, whereas
		// PlayerTests.Job11 shows it being consumed 0.6 s after a win.
		Assert.True(AdMob.isInterstitalReady());
	}

	[Fact]
	public void Job37_FirstSoundHubStaysAndEachPlayPlaysItsClip()
	{
		SoundPlayerScript hub = SoundPlayerScript.instance;
		GameObject second = Make("SecondHub");
		second.AddComponent<SoundPlayerScript>();
		// The second hub removes itself within this short run, leaving the first as the instance.
		Run(0.04f);
		Assert.True(second == null);
		Assert.Same(hub, SoundPlayerScript.instance);
		hub.Play_ExplosionSound();
		hub.Play_RobotFireSoundBig();
		hub.Play_RobotFireSoundSmall();
		hub.Play_LevelsApearSound();
		hub.Play_JumpSound();
		hub.PlayButtonClickSound();
		hub.Play_TransformationSound();
		// Passing a clip plays that clip; the parameterless overload below plays enemyHit.
		hub.Play_EnemyHitSound(hub.BombExplosion);
		hub.PlayMyDeathSound();
		hub.PlayPLayerHithSound();
		hub.Play_EnemyHitSound();
		hub.Play_EnemyDeadByBlastSound();
		hub.Play_BulletShootSound();
		hub.Play_PunChAndKickSound();
		// Thirteen named clips are checked in call order; the fourteenth comes from the
		// punchAndKick set and is checked for membership only.
		Assert.Equal("bombExplosion bigRobotFire smallRobotFire levelAppear jump button transform bombExplosion playerDeath playerHit enemyHit enemyBlast bulletShoot",
			string.Join(" ", Audio.playedClips.Take(13).Select(c => c.name)));
		Assert.Contains(Audio.playedClips.Last(), hub.punchAndKick);
		hub.StopTypeWriterSound();
		Assert.False(Audio.isPlaying);
	}

	[Fact]
	public void Job38_EffectsSpinOrientDieAndUnlock()
	{
		GameObject spinner = Make("Spinner");
		spinner.AddComponent<CFX2_AutoRotate>();
		RotateThisGO rotate = Make("Rotate").AddComponent<RotateThisGO>();
		rotate.rotat = Vector3.up;
		rotate.speed = 40;
		// RotateWhell is added by assembly-qualified name and configured through reflection; temp
		// (0,4,0) at speed 10 gives 40 degrees per second, matching the other two spinners.
		Component wheel = Make("Wheel").AddComponent(System.Type.GetType("RotateWhell, Assembly-CSharp"));
		wheel.GetType().GetField("temp").SetValue(wheel, Vector3.up * 4);
		wheel.GetType().GetField("speed").SetValue(wheel, 10f);
		GameObject orbit = Make("Orbit", new Vector3(10, 0, 0));
		orbit.AddComponent<CFX_Demo_RotateCamera>().rotationCenter = Make("Centre").transform;
		GameObject grower = Make("Grower");
		anim_scaling grow = grower.AddComponent<anim_scaling>();
		grow.speed = 1;
		grow.temp = Vector3.one;
		grow.maximumScal = 1.5f;
		Run(1);
		foreach (Transform t in new[] { spinner.transform, rotate.transform, wheel.transform })
			Assert.Equal(40, t.eulerAngles.y, 0);
		// The orbiting object, 10 units from its centre, sweeps 30 degrees in one second.
		Assert.Equal(30, Vector3.Angle(orbit.transform.position, Vector3.left * -1), 0);
		// anim_scaling removes itself once the scale passes maximumScal, so growth stops between
		// 1.5 and 1.6.
		Assert.Null(grower.GetComponent<anim_scaling>());
		Assert.InRange(grower.transform.localScale.x, 1.5f, 1.6f);
		// rotating is static, so clearing it freezes every orbiting instance.
		CFX_Demo_RotateCamera.rotating = false;
		Vector3 stopped = orbit.transform.position;
		Run(0.5f);
		Near(stopped, orbit.transform.position);

		Assert.Equal(0, Make("RandomDir").AddComponent<CFX_Demo_RandomDir>().transform.eulerAngles.x);
		GameObject effect = Make("Effect");
		effect.AddComponent<CFX_AutoDestructShuriken>();
		GameObject pooled = Make("Pooled");
		pooled.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
		GameObject shell = Make("Shell");
		shell.AddComponent<CFX_AutodestructWhenNoChildren>();
		GameObject timed = Make("Timed", Vector3.zero, "Untagged", false);
		timed.AddComponent<DestroyeMe>().timeDelay = 0.5f;
		timed.SetActive(true);
		ParticleSystem sparks = Make("Sparks").AddComponent<ParticleSystem>();
		sparks.gameObject.AddComponent<CFX_ShurikenThreadFix>();
		// Adding the thread fix turns emission off; after one frame it is back on and the system
		// is playing.
		Assert.False(sparks.enableEmission);
		Frame();
		Assert.True(sparks.enableEmission && sparks.IsAlive(true));
		// A shell with no children is destroyed after its first frame, the timed object 0.5 s
		// after activation, and the effect once its particles finish; with OnlyDeactivate the
		// pooled one is only deactivated.
		Assert.True(shell == null);
		Run(0.6f);
		Assert.True(timed == null);
		Run(1);
		Assert.True(effect == null);
		Assert.False(pooled.activeSelf);

		CFX_InspectorHelp help = Make("Help").AddComponent<CFX_InspectorHelp>();
		help.Locked = true;
		// Unlock is reached by message, not a direct call.
		help.gameObject.SendMessage("Unlock");
		Assert.False(help.Locked);
	}

	[Fact]
	public void Job39_TouchThatBeginsTapsColliderUnderItAndAlphaThresholdIsSet()
	{
		// Placed 10 units in front of the main camera so a ray from the screen centre hits its
		// collider.
		GameObject button = Make("Button", Camera.main.transform.TransformPoint(0, 0, 10));
		button.AddComponent<Collider>();
		Tapped tapped = button.AddComponent<Tapped>();
		Make("Touch").AddComponent<TouchToMouse>();
		Vector2 centre = new Vector2(Screen.width / 2, Screen.height / 2);
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = centre } };
		Frame();
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = centre } };
		// The Moved phase must not tap again, so only the Began touch counts.
		Frame();
		Assert.Equal(1, tapped.taps);

		GameObject image = Make("Image");
		image.AddComponent<Image>();
		image.AddComponent<AlhpaChecker>().AlphaThreshold = 0.3f;
		// The threshold is copied to the Image after a frame.
		Frame();
		Assert.Equal(0.3f, image.GetComponent<Image>().alphaHitTestMinimumThreshold);
	}

	[Fact]
	public void Job40_NotificationButtonAsksAndroidNotifier()
	{
		Make("TestGUI").AddComponent<TestGUI>();
		EngineHost.Click(400, 400);
		Frame();
		// A click at (400,400) misses the GUI button; one at (100,50) hits it and produces exactly
		// one native call carrying the test texts and a delay of 5.
		Assert.Empty(AndroidJavaObject.calls);
		EngineHost.Click(100, 50);
		Frame();
		Assert.Equal("com.zeljkosassets.notifications.Notifier.sendNotification(Test Name, Test Title, Test Label, 5)", Assert.Single(AndroidJavaObject.calls));
	}

	[Fact]
	public void Job41_SavedLevelRunsAndMenuGoesOnToItAfterNextOnly()
	{
		Level2 level = null;
		// The first callback seeds the saved level before the scene starts; the second configures
		// Level2 on levels[1], so level 2 maps to index 1 and level1 stays hidden.
		Load(() => PlayerPrefs.SetInt("SelectedLevel", 2), () =>
		{
			level = scene.levels[1].AddComponent<Level2>();
			level.lvlData = level.girl = level.girlPos = Make("LevelData", Vector3.zero, "Untagged", false);
			level.allPlayerPositions = new[] { level.girlPos };
			level.allEnemies = level.botsPosition = new GameObject[0];
		});
		Assert.True(scene.levels[1].activeSelf && level.lvlData.activeSelf);
		Assert.False(scene.level1.activeSelf);

		controller.Home();
		// Each scene change needs a fresh MenuHandler, which acts on its first frame.
		MenuHandler menu = Make("Handler").AddComponent<MenuHandler>();
		Frame();
		Assert.Equal("MenuScene", Application.loadedLevelName);
		// PlayLevel stores the chosen level and loads gameplay directly.
		menu.PlayLevel(3);
		Assert.Equal(3, PlayerPrefs.GetInt("SelectedLevel"));
		Assert.Equal("GamePlayScene", Application.loadedLevelName);
		controller.Next();
		Make("Handler").AddComponent<MenuHandler>();
		Frame();
		// After Next, the new handler advances the saved level from 3 to 4 and goes straight back
		// to gameplay.
		Assert.Equal(4, PlayerPrefs.GetInt("SelectedLevel"));
		Assert.Equal("GamePlayScene", Application.loadedLevelName);
	}
}
