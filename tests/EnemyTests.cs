/*
 * Checks the enemy side of the game in a loaded scene: enemy and civilian health, the shots that
 * do damage, the enemy AIs that move and fire, and the markers and cameras that follow the player.
 * No shot is flown through physics. Hit clones a shot and sends it an OnCollisionEnter naming the
 * target, so each test picks exactly what was struck. The helpers set a new enemy's fields while
 * it is still inactive and only then activate it. The tests then advance the scene with Run or
 * Frame and check health, tags, clone counts and bullet counts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class EnemyTests : SceneTest
{
	GameObject player { get { return controller.player; } }

	/// <summary>
	/// Clones the shot at the origin instead of using the template. The contact point is the
	/// target's own position, so the shot's hit code runs once with no flight.
	/// </summary>
	void Hit(GameObject shot, GameObject target)
	{
		Object.Instantiate(shot, Vector3.zero, Quaternion.identity).SendMessage("OnCollisionEnter", new Collision(target, target.transform.position));
	}

	/// <summary>
	/// The tag defaults to Bot. Passing another tag lets a test see whether the root's tag changes
	/// what a hit does.
	/// </summary>
	HealthEnemyBots Bot(Vector3 position, float health, string tag = "Bot")
	{
		HealthEnemyBots bot = Make("Bot", position, tag).AddComponent<HealthEnemyBots>();
		bot.totalHealth = health;
		bot.deadParticle = scene.explosion;
		return bot;
	}

	/// <summary>
	/// A hit of 25 leaves the bar at 0.75, so the tank has 100 health, and the next 75 kills it.
	/// Death untags it and hides the bar, and one frame later the tank is gone, leaving one
	/// DestroyedTank and one Explosion. The 3 seconds between the hits let the wounded tank turn to
	/// within 10 degrees of the player. A bot takes just over 10 seconds to go after its Death
	/// flag, a soldier about 4 seconds, and a car one frame.
	/// </summary>
	[Fact]
	public void Job22_EnemyHealthBarsDeathsAndTankTurningToPlayer()
	{
		HealthEnemyBots tank = scene.tank.GetComponent<HealthEnemyBots>();
		scene.tank.transform.rotation = Quaternion.identity;
		tank.Damage(25);
		Assert.True(scene.enemyHealthBarBG.activeSelf);
		Assert.Equal(0.75f, controller.enemyHealthBarFiller.fillAmount);
		Run(3);
		Assert.True(Vector3.Angle(scene.tank.transform.forward, player.transform.position - scene.tank.transform.position) < 10);
		tank.Damage(75);
		Assert.Equal("Untagged", scene.tank.tag);
		Assert.False(scene.enemyHealthBarBG.activeSelf);
		Frame();
		Assert.True(scene.tank == null);
		Assert.Equal(1, Clones("DestroyedTank"));
		Assert.Equal(1, Clones("Explosion"));

		HealthEnemyBots bot = Bot(Vector3.zero, 10);
		bot.anim = bot.gameObject.AddComponent<Animator>();
		bot.Damage(10);
		Assert.True(bot.anim.GetBool("Death"));
		Run(10.1f);
		Assert.True(bot == null);

		GameObject soldier = Make("Soldier", Vector3.zero, "Bot");
		Animator anim = soldier.AddComponent<Animator>();
		NavMeshAgent agent = soldier.AddComponent<NavMeshAgent>();
		Health health = soldier.AddComponent<Health>();
		health._maximumHealth = 30;
		Frame();
		health.Damage(30);
		Assert.True(anim.GetBool("death") && agent.isStopped);
		Assert.Equal("Untagged", soldier.tag);
		Run(4.1f);
		Assert.True(soldier == null);

		CarHealth car = Make("EnemyCar").AddComponent<CarHealth>();
		car.totalHealth = 5;
		car.deadParticle = scene.explosion;
		car.Damage(5);
		Frame();
		Assert.True(car == null);
	}

	/// <summary>
	/// After Dead, damage of 200 must not make a second wreck.
	/// </summary>
	[Fact]
	public void TankKilledTwiceLeavesOneWreck()
	{
		HealthEnemyBots tank = scene.tank.GetComponent<HealthEnemyBots>();
		tank.Dead();
		tank.Damage(200);
		Frame();
		Assert.Equal(1, Clones("DestroyedTank"));
	}

	/// <summary>
	/// A bullet on a child arm takes 10 of the parent bot's 30 health and leaves one Blood. An
	/// Untagged bot also loses 10. A missile untags the scene tank, which is how death showed in
	/// the previous test. A fist on the arm leaves Smoke. A foot under the player that touches the
	/// arm zeroes the player's velocity of 9.
	/// </summary>
	[Fact]
	public void Job23_PlayerBulletsGrenadesPunchesAndStops()
	{
		HealthEnemyBots bot = Bot(new Vector3(0, 0, 5), 30);
		GameObject arm = Make("Arm", new Vector3(0, 1, 5));
		arm.transform.SetParent(bot.transform);
		Hit(scene.bullet, arm);
		Assert.Equal(20, bot.totalHealth);
		Assert.Equal(1, Clones("Blood"));
		HealthEnemyBots target = Bot(new Vector3(0, 0, 9), 30, "Untagged");
		Hit(scene.bullet, target.gameObject);
		Assert.Equal(20, target.totalHealth);

		Hit(scene.missile, scene.tank);
		Assert.Equal("Untagged", scene.tank.tag);
		Assert.Equal(2, Clones("Explosion"));

		GameObject fist = Make("Fist");
		fist.AddComponent<PunchKickCollisionDetection>().RecoilPrefab = scene.smoke;
		fist.SendMessage("OnCollisionEnter", new Collision(arm, arm.transform.position));
		Assert.Equal(1, Clones("Smoke"));

		Rigidbody body = player.GetComponent<Rigidbody>();
		body.velocity = new Vector3(0, 0, 9);
		GameObject foot = Make("Foot");
		foot.transform.SetParent(player.transform);
		foot.AddComponent<CheckIfCollide>();
		foot.SendMessage("OnCollisionEnter", new Collision(arm, Vector3.zero));
		Assert.Equal(Vector3.zero, body.velocity);
	}

	/// <summary>
	/// A missile takes 20 from a BossEnemy whether it hits a child or the root (100 to 80 to 60),
	/// but 100 from a Civilian (150 to 50).
	/// </summary>
	[Fact]
	public void RootTagDecidesWhatBulletAndGrenadeDo()
	{
		ClearLevel1();
		HealthEnemyBots boss = Bot(Vector3.zero, 100, "BossEnemy");
		GameObject armour = Make("Armour");
		armour.transform.SetParent(boss.transform);
		Hit(scene.missile, armour);
		Assert.Equal(80, boss.totalHealth);
		Hit(scene.missile, boss.gameObject);
		Assert.Equal(60, boss.totalHealth);
		GameObject civilian = Make("Civilian", Vector3.zero, "Civilian");
		CivilianHealth health = civilian.AddComponent<CivilianHealth>();
		health.anim = civilian.AddComponent<Animation>();
		health.totalHealth = 150;
		Hit(scene.missile, civilian);
		Assert.Equal(50, health.totalHealth);
	}

	/// <summary>
	/// The bullet template for every enemy gun in these tests.
	/// </summary>
	GameObject EnemyShot()
	{
		GameObject shot = GamePlayScene.Projectile("EnemyBullet");
		shot.AddComponent<EnemyBulletCollision>().blood = scene.blood;
		return shot;
	}

	/// <summary>
	/// The numbers trace each hit from full health. A tank shell takes 0.01 (to 0.99) and adds
	/// enemyBlast and one Explosion. A homing missile, one unit above the player within 0.2
	/// seconds, takes 0.004 (to 0.986). On the car a missile takes 0.003, and the missile is gone
	/// 0.1 seconds later. A shell on the car takes 0.01 more (to 0.987).
	/// </summary>
	[Fact]
	public void Job24_EnemyBulletsShellsAndMissilesHitThePlayer()
	{
		Hit(EnemyShot(), player);
		Assert.Equal(1, Clones("Blood"));

		Hit(scene.tankShell, player);
		Assert.Equal(0.99f, player.GetComponent<PlayerHealth>().healthValue, 4);
		Assert.Equal("enemyBlast", Audio.playedClips.Last().name);
		Assert.Equal(1, Clones("Explosion"));

		GameObject missile = Make("HomingMissile", new Vector3(0, 10, 50));
		missile.AddComponent<missileScript>();
		Run(0.2f);
		Near(player.transform.position + Vector3.up, missile.transform.position);
		missile.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
		Assert.Equal(0.986f, player.GetComponent<PlayerHealth>().healthValue, 4);
		controller.TransformFromOneToAnother();
		GameObject second = Make("HomingMissile", new Vector3(0, 10, 50));
		second.AddComponent<missileScript>();
		Run(0.2f);
		second.SendMessage("OnTriggerEnter", scene.car.GetComponent<Collider>());
		Assert.Equal(0.997f, scene.car.GetComponent<PlayerCarHealth>().healthValue, 4);
		Run(0.1f);
		Assert.True(second == null);
		Hit(scene.tankShell, scene.car);
		Assert.Equal(0.987f, scene.car.GetComponent<PlayerCarHealth>().healthValue, 4);
		Assert.Equal(2, Clones("Explosion"));
	}

	/// <summary>
	/// The gun starts disabled, so the tests can see the AI switch it on. Both fire points are the
	/// owner, so each volley is two shots from one spot.
	/// </summary>
	EnemyFireSc Gun(GameObject owner, float fireRate)
	{
		EnemyFireSc gun = owner.AddComponent<EnemyFireSc>();
		gun.enabled = false;
		gun.bullet = EnemyShot();
		gun.leftPoint = gun.rightPoint = owner;
		gun.fireRate = fireRate;
		return gun;
	}

	/// <summary>
	/// Activated only after turnSpeed and attackingDis are set. The shooter stands 10 units along
	/// z.
	/// </summary>
	EnemyRobotAI Shooter(float turnSpeed)
	{
		GameObject enemy = Make("Shooter", new Vector3(0, 0, 10), "Untagged", false);
		EnemyFireSc gun = Gun(enemy, 0.5f);
		EnemyRobotAI ai = enemy.AddComponent<EnemyRobotAI>();
		ai.turnSpeed = turnSpeed;
		ai.attackingDis = 20;
		enemy.SetActive(true);
		return ai;
	}

	/// <summary>
	/// At turnSpeed 5 the gun is still off at 0.2 seconds and on by 2.2 seconds. With fireRate 0.5,
	/// the next 1.01 seconds hold two volleys of two shots, so four bullets.
	/// </summary>
	[Fact]
	public void Job25_EnemyRobotTurnsToPlayerAndFiresPairsOnceFacingIt()
	{
		EnemyRobotAI ai = Shooter(5);
		Run(0.2f);
		Assert.False(ai.GetComponent<EnemyFireSc>().enabled);
		Run(2);
		Assert.True(ai.GetComponent<EnemyFireSc>().enabled);
		int before = Count<EnemyBulletCollision>();
		Run(1.01f);
		Assert.Equal(before + 4, Count<EnemyBulletCollision>());
	}

	/// <summary>
	/// The bot starts 2 units up and keeps that height (2 to 2.13) while it walks. By 3.25 seconds
	/// it has stopped, fired its left shot, and that one shot has brought the player to 0.9. The
	/// right shot follows 0.4 seconds later.
	/// </summary>
	[Fact]
	public void Job26_SmallRobotWalksAtItsHeightThenFiresVolleysThatHurt()
	{
		GameObject bot = Make("SmallBot", new Vector3(0, 2, 20), "Bot", false);
		smallRobotAI ai = bot.AddComponent<smallRobotAI>();
		ai.anim = bot.AddComponent<Animator>();
		ai.robotBullet = EnemyShot();
		ai.firePointLeft = ai.firePointRight = bot;
		ai.force = 30;
		ai.MoveSpeed = 10;
		ai.MinDist = 5;
		ai.FireRate = 1;
		bot.SetActive(true);
		Run(0.5f);
		Assert.True(ai.anim.GetBool("isWalk"));
		Assert.InRange(bot.transform.position.y, 2f, 2.13f);
		Run(2.75f);
		Assert.False(ai.anim.GetBool("isWalk"));
		Assert.True(ai.anim.GetBool("fireLeft"));
		Assert.Equal(1, Count<EnemyBulletCollision>());
		Assert.Equal(0.9f, player.GetComponent<PlayerHealth>().healthValue, 4);
		Run(0.4f);
		Assert.True(ai.anim.GetBool("fireRight"));
		Assert.Equal(2, Count<EnemyBulletCollision>());
	}

	/// <summary>
	/// The left laser fires by about 1.5 seconds and the right one 0.4 seconds after it. Three
	/// seconds later one more pair has fired, so 2 shots become 4.
	/// </summary>
	[Fact]
	public void Job27_GiantFiresLeftThenRightLaserEveryThreeSeconds()
	{
		GameObject giant = Make("Giant", new Vector3(0, 0, 20), "BossEnemy", false);
		Animator anim = giant.AddComponent<Animator>();
		GiantRobotAI ai = giant.AddComponent<GiantRobotAI>();
		ai.robotBullet = EnemyShot();
		ai.firePointLeft = ai.firePointRight = giant;
		ai.force = 50;
		giant.SetActive(true);
		Run(1.52f);
		Assert.True(anim.GetBool("fireLeft"));
		Assert.Equal(1, Count<EnemyBulletCollision>());
		Run(0.4f);
		Assert.True(anim.GetBool("fireRight"));
		Assert.Equal(2, Count<EnemyBulletCollision>());
		Run(3);
		Assert.Equal(4, Count<EnemyBulletCollision>());
	}

	/// <summary>
	/// Starting 30 away at MoveSpeed 10, the helicopter still has its gun off after 1 second. After
	/// 4 seconds it is within 5.5 of the player with the gun on, and after 5 it has fired.
	/// </summary>
	[Fact]
	public void Job28_HelicopterFliesToPlayerThenFires()
	{
		GameObject heli = Make("Helicopter", new Vector3(0, 10, 30), "Untagged", false);
		Gun(heli, 0.5f);
		HeliCopterAI ai = heli.AddComponent<HeliCopterAI>();
		ai.MoveSpeed = 10;
		ai.MinDist = 5;
		heli.SetActive(true);
		Run(1);
		Assert.False(heli.GetComponent<EnemyFireSc>().enabled);
		Run(3);
		Assert.True(Vector3.Distance(heli.transform.position, player.transform.position) < 5.5f);
		Assert.True(heli.GetComponent<EnemyFireSc>().enabled);
		Run(1);
		Assert.True(Count<EnemyBulletCollision>() > 0);
	}

	/// <summary>
	/// The horse lies along +x from the tank (Vector3.left * -1). Within about a second the tank
	/// faces +x, and its first shell flies that way at 20 to 40 for force 30. By 2 seconds the
	/// indicator points at the tank, and by 4 seconds there are two shells. A hit of 10 turns the
	/// tank to the player within a second.
	/// </summary>
	[Fact]
	public void Job29_TankFacesHorseMarksItselfFiresAlongForwardAndTurnsWhenHit()
	{
		ClearLevel1();
		Make("Horse", new Vector3(30, 0, 30), "Horse");
		GameObject tank = Make("Tank", new Vector3(0, 0, 30), "Tank", false);
		tank.AddComponent<TankAI>().turnSpeed = 10;
		TankFire fire = tank.AddComponent<TankFire>();
		fire.tankBullet = scene.tankShell;
		fire.firePoint = tank;
		fire.force = 30;
		HealthEnemyBots health = tank.AddComponent<HealthEnemyBots>();
		health.totalHealth = 100;
		tank.SetActive(true);
		Run(1.01f);
		Assert.True(Vector3.Angle(tank.transform.forward, Vector3.left * -1) < 1);
		Rigidbody shell = Object.FindObjectsOfType<TankBulletCollisionDetector>()[0].GetComponent<Rigidbody>();
		Assert.True(Vector3.Angle(shell.velocity, Vector3.left * -1) < 1);
		Assert.InRange(shell.velocity.magnitude, 20, 40);
		Run(1);
		Assert.Same(tank, indicatorPointerAI.instance._target);
		Run(2);
		Assert.Equal(2, Count<TankBulletCollisionDetector>());
		health.Damage(10);
		Run(1);
		Assert.True(Vector3.Angle(tank.transform.forward, player.transform.position - tank.transform.position) < 1);
	}

	/// <summary>
	/// The target and the indicator are set as soon as the bot is activated, before any frame runs.
	/// The shot count is 2 or 4 because one or two pairs may have fired by 2.02 seconds.
	/// </summary>
	[Fact]
	public void Job30_DestructiveBotFacesTargetFiresPairsAndMarksItself()
	{
		ClearLevel1();
		GameObject house = Make("House", new Vector3(20, 0, 0), "Horse");
		GameObject bot = Make("DestructiveBot", new Vector3(0, 0, 0), "Untagged", false);
		DestructiveBotAI ai = bot.AddComponent<DestructiveBotAI>();
		ai.targetTag = "Horse";
		ai.bullet = EnemyShot();
		ai.leftPoint = ai.rightPoint = bot;
		ai.force = 30;
		bot.SetActive(true);
		Assert.Same(house, ai._target);
		Assert.Same(bot, indicatorPointerAI.instance._target);
		Run(2.02f);
		Assert.True(Vector3.Angle(bot.transform.forward, Vector3.left * -1) < 1);
		Assert.Same(bot, scene.score._enemyTargetReference);
		int shots = Count<EnemyBulletCollision>();
		Assert.True(shots == 2 || shots == 4);
	}

	/// <summary>
	/// Within 0.2 seconds the guard looks along -z, and by 1.2 seconds the robot's health is 0.6.
	/// After the switch the car drains to 0.6 in 1.1 seconds. After switching back the robot drains
	/// from 0.6 to 0.4 in 0.5 seconds.
	/// </summary>
	[Fact]
	public void Job31_NearbyEnemyLooksAtPlayerAndDrainsRobotThenCarThenRobotAgain()
	{
		GameObject enemy = Make("Guard", new Vector3(0, 0, 3));
		CheckIfPlayerNear near = enemy.AddComponent<CheckIfPlayerNear>();
		near.alertDis = 10;
		near.playerDeathDis = 5;
		near.healthDecRatio = 0.5f;
		Run(0.2f);
		Assert.True(Vector3.Angle(enemy.transform.forward, Vector3.forward * -1) < 1);
		Run(1);
		Assert.Equal(0.6f, player.GetComponent<PlayerHealth>().healthValue, 3);
		controller.TransformFromOneToAnother();
		Run(1.1f);
		Assert.Equal(0.6f, scene.car.GetComponent<PlayerCarHealth>().healthValue, 3);
		controller.TransformFromOneToAnother();
		Run(0.5f);
		Assert.Equal(0.4f, player.GetComponent<PlayerHealth>().healthValue, 3);
	}

	/// <summary>
	/// The walker at z 8 moves 2 units toward the origin in one second (to about 6). The walker at
	/// z 30 does not move at all. The platform at speed 2 with delay 1 reaches x 2 along temp (+x)
	/// after one second, and is back at 0 after the next.
	/// </summary>
	[Fact]
	public void Job32_RandomWalkApproachesNearPlayerAndPositionChangerSwings()
	{
		RandomWalk walker = Make("Walker", new Vector3(0, 0, 8)).AddComponent<RandomWalk>();
		walker.moveSpeed = 2;
		walker.rotationSpeed = 50;
		RandomWalk far = Make("Far", new Vector3(0, 0, 30)).AddComponent<RandomWalk>();
		far.moveSpeed = 2;
		Run(1);
		Assert.InRange(walker.transform.position.z, 5.9f, 6.1f);
		Assert.Equal(30, far.transform.position.z);

		GameObject platform = Make("Platform", Vector3.zero, "Untagged", false);
		PositionChangerAI changer = platform.AddComponent<PositionChangerAI>();
		changer.temp = Vector3.left * -1;
		changer.speed = 2;
		changer.delay = 1;
		platform.SetActive(true);
		Run(1);
		Assert.Equal(2, platform.transform.position.x, 1);
		Run(1);
		Assert.Equal(0, platform.transform.position.x, 1);
	}

	/// <summary>
	/// After the player moves to (10, 0, 10) and the car is taken, each follower must catch up
	/// within 4 seconds. The indicator ends 5 above the player. The arrow and minimap keep their
	/// own heights of 7 and 50. Look faces +z toward the player. The follower sits 3 up and 3 back
	/// in the player's frame. The car camera is at (10, 6, 0), looking at the car.
	/// </summary>
	[Fact]
	public void Job33_MarkersFollowOnGroundAndCamerasFollowBehindAndAbove()
	{
		ClearLevel1();
		player.transform.position = new Vector3(10, 0, 10);
		indicatorPointerAI.instance._target = player;
		arrowFollowPlayer arrow = Make("Arrow", new Vector3(0, 7, 0)).AddComponent<arrowFollowPlayer>();
		arrow.SetCurrentPlayer(player);
		MiniMap map = Make("MiniMap", new Vector3(0, 50, 0)).AddComponent<MiniMap>();
		map._player = player.transform;
		LookAt_Target look = Make("Look", new Vector3(10, 0, 0)).AddComponent<LookAt_Target>();
		SmoothFollowAdvanced follow = Make("Follower").AddComponent<SmoothFollowAdvanced>();
		follow.target = player.transform;
		controller.TransformFromOneToAnother();
		Run(4);
		Near(new Vector3(10, 5, 10), scene.indicator.transform.position);
		Near(new Vector3(10, 7, 10), arrow.transform.position);
		Near(new Vector3(10, 50, 10), map.transform.position);
		Assert.True(Vector3.Angle(look.transform.forward, Vector3.forward) < 1);
		Near(player.transform.TransformPoint(0, 3, -3), follow.transform.position);
		Near(new Vector3(10, 6, 0), scene.carCamera.transform.position);
		Assert.True(Vector3.Angle(scene.carCamera.transform.forward, scene.car.transform.position - scene.carCamera.transform.position) < 1);
	}
}
