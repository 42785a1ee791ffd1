// The engine's part, not the game: the gameplay scene built in code, as the scene file would hold
// it (the manager and its robots, car, cameras and UI, the sound hub, the indicator, the prefabs
// and the levels, all switched off for the game to switch on the saved one: Level 1 with its tank,
// the others empty), and the physics engine's hits of the bullets. The tests run in the same scene.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// All building happens in the constructor, and the public fields keep handles on what it made.
/// Every object starts inactive. Those that Make leaves active are collected in toActivate and
/// switched on together at the end, so each script wakes only after every reference below has been
/// set.
/// </summary>
public class GamePlayScene
{
	public GameObject manager, soundHub, listener, indicator, carCamera, car, canvas;
	public GameObject hud, pausePanel, missionCompletePanel, failedPanel, messagePanel, objectivePanel, rateUsPanel, bombPurchasedPanel;
	public GameObject robotControllerUI, carControllerUI, btnBulletFire, btnMissileFire, btnTransform, enemyHealthBarBG;
	public GameObject level1, tank, startPoint;
	public GameObject bullet, missile, tankShell, transformEffect, smoke, blood, explosion, wreck;
	/// <summary>
	/// Only levels gets an array here, of twelve slots; robots is assigned in the constructor.
	/// </summary>
	public GameObject[] robots, levels = new GameObject[12];
	/// <summary>
	/// The first robot's missile points, kept by Robot() and handed to the controller as its left
	/// and right bullet points.
	/// </summary>
	GameObject cyberLeftPoint, cyberRightPoint;
	public RobotControllerManager controller;
	public ScoreScript score;
	public Image robotHealthBar, carHealthBar;
	List<GameObject> toActivate = new List<GameObject>();
	/// <summary>
	/// Bullets already sent a hit by BulletsHit, so a bullet strikes at most once however often
	/// BulletsHit is called.
	/// </summary>
	HashSet<BulletCollision> bulletsThatHit = new HashSet<BulletCollision>();

	public GamePlayScene()
	{
		soundHub = Make("SoundManager");
		listener = Make("Listener", soundHub);
		listener.AddComponent<AudioSource>();
		// The script is added while its object is still off, so it wakes only in the final loop,
		// after all the clips below are in place.
		SoundPlayerScript sounds = soundHub.AddComponent<SoundPlayerScript>();
		sounds.listnerr = listener;
		sounds.buttonSound = Clip("button");
		sounds.levelApearSound = Clip("levelAppear");
		sounds.transformSound = Clip("transform");
		sounds.BombExplosion = Clip("bombExplosion");
		sounds.enemyBlast = Clip("enemyBlast");
		sounds.playerHitsound = Clip("playerHit");
		sounds.DeathSoundPlayer = Clip("playerDeath");
		sounds.enemyHitSound = Clip("enemyHit");
		sounds.JumpSound = Clip("jump");
		sounds.bulletShootSound = Clip("bulletShoot");
		sounds.punchAndKick = new[] { Clip("punch"), Clip("kick") };
		sounds.enemyFireSoundBigRobot = Clip("bigRobotFire");
		sounds.enemyFireSoundSmallRobot = Clip("smallRobotFire");

		indicator = Make("Indicator");
		indicator.transform.position = new Vector3(0, 5, 0);
		indicator.AddComponent<indicatorPointerAI>();

		// Effects and shots are prefabs, kept out of the scene: their own scripts never run, and
		// only copies made with Instantiate take part.
		transformEffect = Effect("TransformEffect");
		smoke = Effect("Smoke");
		blood = Effect("Blood");
		explosion = Effect("Explosion");
		wreck = EngineHost.Prefab("DestroyedTank");
		bullet = Projectile("Bullet");
		BulletCollision hits = bullet.AddComponent<BulletCollision>();
		hits.blood = blood;
		hits.bloodCiviliand = blood;
		hits.effectWithTank = explosion;
		missile = Projectile("Missile");
		missile.AddComponent<GrenadeCollision>().explisionEffect = explosion;
		tankShell = Projectile("TankShell");
		tankShell.AddComponent<TankBulletCollisionDetector>().effect = explosion;

		// Everything made with active false stays off until a script shows it; the "Untagged"
		// argument only fills the slot before active.
		canvas = Make("Canvas");
		hud = Make("HUD", canvas);
		btnTransform = Make("BtnTransform", hud);
		robotControllerUI = Make("RobotControllerUI", canvas);
		btnBulletFire = Make("BtnFire", robotControllerUI);
		btnMissileFire = Make("BtnMissile", robotControllerUI);
		carControllerUI = Make("CarControllerUI", canvas, "Untagged", false);
		pausePanel = Make("PausePanel", canvas, "Untagged", false);
		missionCompletePanel = Make("MissionCompletePanel", canvas, "Untagged", false);
		failedPanel = Make("FailedPanel", canvas, "Untagged", false);
		messagePanel = Make("MessagePanel", canvas, "Untagged", false);
		objectivePanel = Make("ObjectivePanel", canvas);
		rateUsPanel = Make("RateUsPanel", canvas, "Untagged", false);
		bombPurchasedPanel = Make("BombPurchasedPanel", canvas, "Untagged", false);
		enemyHealthBarBG = Make("EnemyHealthBG", canvas, "Untagged", false);
		// Both health bars are made before the robots and the car, which read these fields; built
		// later, PlayerHealth would get a null bar and its first hit would throw on fillAmount.
		robotHealthBar = Make("RobotHealth", hud).AddComponent<Image>();
		carHealthBar = Make("CarHealth", carControllerUI).AddComponent<Image>();

		// The robots are all left off. Cyber is built first, so its missile points become
		// cyberLeftPoint and cyberRightPoint.
		robots = new[] { Robot("Cyber"), Robot("BlueRobot"), Robot("YellowRobot") };

		car = Make("Car", null, "Player", false);
		car.AddComponent<Rigidbody>();
		car.AddComponent<Collider>();
		CarController drive = car.AddComponent<CarController>();
		drive.initialYpos = 1;
		drive.upSpeed = 5;
		drive.p = Make("Jet1", car).AddComponent<ParticleSystem>();
		drive.p2 = Make("Jet2", car).AddComponent<ParticleSystem>();
		ChangingCarTexture paint = car.AddComponent<ChangingCarTexture>();
		paint.allTexture = new[] { new Texture { name = "CyberCar" }, new Texture { name = "BlueCar" }, new Texture { name = "YellowCar" } };
		paint.myMaterial = car.AddComponent<Renderer>().material;
		PlayerCarHealth carHealth = car.AddComponent<PlayerCarHealth>();
		carHealth.healthBar = carHealthBar;
		carHealth.healthValue = 1;

		carCamera = Make("CarCamera", null, "Untagged", false);
		carCamera.AddComponent<Camera>();
		UnityStandardAssets.Utility.SmoothFollow follow = carCamera.AddComponent<UnityStandardAssets.Utility.SmoothFollow>();
		Serialized(follow, "target", car.transform);
		Serialized(follow, "heightDamping", 5f);

		manager = Make("GameManager");
		controller = manager.AddComponent<RobotControllerManager>();
		// The controller holds this same array, so the slots filled further down are visible to
		// it.
		controller.allRobots = robots;
		controller.allLevels = levels;
		controller._Car = car;
		controller.camera_Car = carCamera;
		controller.bullet = bullet;
		controller.gernadeMissile = missile;
		// Already set, since Robot() ran for all three robots above.
		controller.leftBulletPoint = cyberLeftPoint;
		controller.rightBulletPoint = cyberRightPoint;
		controller.bulletForce = 50;
		controller.leftBulletPointCar = Make("CarLeftPoint", car);
		controller.rightBulletPointCar = Make("CarRightPoint", car);
		controller.leftBulletPointCar.transform.localPosition = new Vector3(-0.5f, 0.5f, 1);
		controller.rightBulletPointCar.transform.localPosition = new Vector3(0.5f, 0.5f, 1);
		controller.btnBulletFire = btnBulletFire;
		controller.btnMissileFire = btnMissileFire;
		controller.btnTransform = btnTransform;
		controller.objectivePanel = objectivePanel;
		controller.hudPanel = hud;
		controller.pausePanel = pausePanel;
		controller.missionCompletePanel = missionCompletePanel;
		controller.failedPanel = failedPanel;
		controller.RobotControllerUI = robotControllerUI;
		controller.carControllerUI = carControllerUI;
		controller.rateUsPanel = rateUsPanel;
		controller.messagePanel = messagePanel;
		controller.bombPurchasedPanel = bombPurchasedPanel;
		controller.mesgLabel = Make("Message", messagePanel).AddComponent<Text>();
		controller.totalGrenadeLabel = Make("MissileCount", hud).AddComponent<Text>();
		controller.enemyHealthBarBG = enemyHealthBarBG;
		controller.enemyHealthBarFiller = Make("EnemyHealthFill", enemyHealthBarBG).AddComponent<Image>();
		controller.trnasformationEffects = new[] { transformEffect, smoke };
		controller.AppleAppId = "0";
		// ScoreScript must sit on the controller's object: PlayerHealth finds it through
		// RobotControllerManager._instance.GetComponent.
		score = manager.AddComponent<ScoreScript>();
		score.distanceLabel = Make("Distance", hud).AddComponent<Text>();
		manager.AddComponent<CheckRunningPlatform>();
		// Added disabled: when the manager wakes these get Awake, but neither OnEnable nor any
		// Update until a script enables them.
		manager.AddComponent<RobotControllerAnimator>().enabled = false;
		manager.AddComponent<ControlByRunWalkBtn>().enabled = false;

		// Slots 1 to 11 become empty, inactive objects named Level2 to Level12; slot 0 is left for
		// Level1.
		for (int i = 1; i < levels.Length; i++) levels[i] = Make("Level" + (i + 1), null, "Untagged", false);
		level1 = levels[0] = Make("Level1", null, "Untagged", false);
		startPoint = Make("StartPoint", level1);
		// The tank is a root object, not a child of Level1, so switching the level on does not
		// switch it on; the Level1 script holds it in its tank field. Euler(0, 180, 0) turns its
		// forward from +Z to -Z, so from z = 30 it faces back toward the origin.
		tank = Make("Tank", null, "Tank", false);
		tank.transform.position = new Vector3(0, 0, 30);
		tank.transform.rotation = Quaternion.Euler(0, 180, 0);
		tank.AddComponent<Collider>().radius = 2;
		HealthEnemyBots tankHealth = tank.AddComponent<HealthEnemyBots>();
		tankHealth.totalHealth = 100;
		tankHealth.deadParticle = explosion;
		tankHealth.destroyedTank = wreck;
		tank.AddComponent<TankAI>().turnSpeed = 1;
		TankFire shells = tank.AddComponent<TankFire>();
		shells.tankBullet = tankShell;
		shells.firePoint = Make("FirePoint", tank);
		shells.force = 30;
		Level1 level = level1.AddComponent<Level1>();
		level._newPos = startPoint;
		level.tank = tank;
		TimerScript timer = level1.AddComponent<TimerScript>();
		timer.gameTime = 180;
		timer.enabled = false;

		// The scene is whole: its objects wake, as Unity loads a scene.
		foreach (GameObject g in toActivate) g.SetActive(true);
	}

	// The physics engine's part: each live bullet that has not hit yet strikes the target.
	public void BulletsHit(GameObject target)
	{
		// FindObjectsOfType sees only BulletCollision components on active objects, so the bullet
		// prefab is never struck, only its copies. A null or destroyed target sends nothing and
		// marks no bullet, and HashSet.Add returns false for a bullet already sent a hit, which
		// stops repeats.
		foreach (BulletCollision b in Object.FindObjectsOfType<BulletCollision>())
			if (target && bulletsThatHit.Add(b)) b.gameObject.SendMessage("OnCollisionEnter", new Collision(target, target.transform.position));
	}

	// Made inactive, so that its scripts wake once the scene is whole.
	public GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
	{
		GameObject g = new GameObject(name);
		g.SetActive(false);
		g.tag = tag;
		// With worldPositionStays false the child keeps a local position of zero, sitting at its
		// parent's origin until moved.
		if (parent != null) g.transform.SetParent(parent.transform, false);
		// Objects made with active false are never collected, so they stay off after the
		// constructor.
		if (active) toActivate.Add(g);
		return g;
	}

	GameObject Robot(string name)
	{
		GameObject robot = Make(name, null, "Player", false);
		robot.AddComponent<Animator>();
		robot.AddComponent<Rigidbody>();
		robot.AddComponent<Collider>();
		robot.AddComponent<FPSInputController>().enabled = false;
		// Each robot carries its own MainCamera-tagged camera, two units up and four back.
		GameObject view = Make("Camera", robot, "MainCamera");
		view.AddComponent<Camera>();
		view.transform.localPosition = new Vector3(0, 2, -4);
		PlayerHealth health = robot.AddComponent<PlayerHealth>();
		health.healthBar = robotHealthBar;
		// PlayerHealth writes healthValue straight into the bar's fillAmount, so 1 is a full bar;
		// a hit of 0.25 leaves 0.75.
		health.healthValue = 1;
		GameObject left = Make("LeftMissilePoint", robot, "leftMissilePoint");
		GameObject right = Make("RightMissilePoint", robot, "rightMissilePoint");
		left.transform.localPosition = new Vector3(-0.5f, 1.5f, 0.5f);
		right.transform.localPosition = new Vector3(0.5f, 1.5f, 0.5f);
		// ?? keeps the first points ever set, which are Cyber's; the later robots' points are not
		// handed on.
		cyberLeftPoint = cyberLeftPoint ?? left;
		cyberRightPoint = cyberRightPoint ?? right;
		return robot;
	}

	// A value the scene file holds in a script's serialized private field.
	static void Serialized(Component script, string field, object value)
	{
		// The field must be declared on the script's own class and named exactly; otherwise
		// GetField returns null and the call throws a NullReferenceException.
		script.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(script, value);
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	// An effect that removes itself once its particles are dead.
	public static GameObject Effect(string name)
	{
		GameObject effect = EngineHost.Prefab(name);
		effect.AddComponent<CFX_AutoDestructShuriken>();
		return effect;
	}

	// A shot with a body, removed after 10 s if it hits nothing.
	public static GameObject Projectile(string name)
	{
		GameObject shot = EngineHost.Prefab(name);
		shot.AddComponent<Rigidbody>();
		shot.AddComponent<Collider>().radius = 0.1f;
		shot.AddComponent<DestroyeMe>().timeDelay = 10;
		return shot;
	}
}
