/*
 * Checks each level script's setup and its win or loss. A new level object is built inactive and
 * given its prefabs and points. Activating it must spawn tagged enemies and civilians at those
 * points and place the player. Enemies get 10 health, and KillAll and KillOneTank call Dead on
 * them so the win checks can run. The last tests cover the round timer, the civilian rescue, and
 * player and car health.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
	/// <summary>
	/// KillAll and KillOneTank need the HealthEnemyBots added here.
	/// </summary>
	GameObject Enemy(string name, string tag)
	{
		GameObject e = EngineHost.Prefab(name);
		e.tag = tag;
		HealthEnemyBots health = e.AddComponent<HealthEnemyBots>();
		health.totalHealth = 10;
		health.deadParticle = scene.explosion;
		return e;
	}

	static int Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

	GameObject Point(float x, float z) { return Make("Point", new Vector3(x, 0, z)); }

	// Level 1 and its tank leave, and a new level object waits, inactive, to be set up.
	GameObject Level(string name)
	{
		ClearLevel1();
		GameObject level = Make(name, Vector3.zero, "Untagged", false);
		// Left off so a test can see the level script switch the timer on.
		level.AddComponent<TimerScript>().enabled = false;
		return level;
	}

	static void KillAll(string tag)
	{
		foreach (GameObject g in GameObject.FindGameObjectsWithTag(tag)) g.GetComponent<HealthEnemyBots>().Dead();
	}

	/// <summary>
	/// After 1 second the player must be at the start point, with the tank as the score's target.
	/// Once every tank is dead, the win panel is still hidden at 3.9 seconds and shown by 4.1.
	/// </summary>
	[Fact]
	public void Job12_Level1PlacesPlayerTargetsTankAndWinsOnceTankIsGone()
	{
		scene.startPoint.transform.position = new Vector3(5, 0, 5);
		Assert.True(scene.tank.activeSelf);
		Assert.True(scene.level1.GetComponent<TimerScript>().enabled);
		Run(1);
		Near(new Vector3(5, 0, 5), controller.player.transform.position);
		Assert.Same(scene.tank, scene.score._enemyTargetReference);
		KillAll("Tank");
		Run(3.9f);
		Assert.False(scene.missionCompletePanel.activeSelf);
		Run(0.2f);
		Assert.True(scene.missionCompletePanel.activeSelf);
	}

	/// <summary>
	/// One bot prefab and two positions give two bots, the second at (20, 0, 0), so spawning
	/// follows the positions.
	/// </summary>
	[Fact]
	public void Job13_Level2SpawnsGirlAndOneEnemyPerPosition()
	{
		GameObject level = Level("Level2");
		Level2 l = level.AddComponent<Level2>();
		l.lvlData = Hidden();
		l.girl = Enemy("Girl", "Civilian");
		l.girlPos = Point(1, 1);
		l.allEnemies = new[] { Enemy("Bot", "Bot") };
		l.botsPosition = new[] { Point(10, 0), Point(20, 0) };
		l.allPlayerPositions = new[] { Point(-5, 0) };
		level.SetActive(true);
		Assert.True(l.lvlData.activeSelf);
		Near(new Vector3(1, 0, 1), GameObject.FindGameObjectWithTag("Civilian").transform.position);
		Near(new Vector3(20, 0, 0), GameObject.FindGameObjectsWithTag("Bot")[1].transform.position);
		Assert.Equal(2, Tagged("Bot"));
		Run(0.3f);
		PlayerAtStart();
	}

	/// <summary>
	/// Three tank points give only two tanks, while one kid prefab fills all three kid points.
	/// </summary>
	[Fact]
	public void Job14_Level3SpawnsTwoTanksAndCiviliansAndPlacesPlayer()
	{
		GameObject level = Level("Level3");
		Level3 l = level.AddComponent<Level3>();
		l.lvlData = Hidden();
		l.tank = Enemy("Tank", "Tank");
		l.allTankPos = new[] { Point(0, 30), Point(10, 30), Point(20, 30) };
		l.civilians = new[] { Enemy("Kid", "Civilian") };
		l.KidsPositions = new[] { Point(1, 1), Point(2, 2), Point(3, 3) };
		l.allPlayerPositions = new[] { Point(-5, 0) };
		level.SetActive(true);
		Assert.Equal(2, Tagged("Tank"));
		Assert.Equal(3, Tagged("Civilian"));
		Run(0.3f);
		PlayerAtStart();
	}

	/// <summary>
	/// roundTime 60 goes into the timer. There is no win at 5.1 seconds with two bots alive, and
	/// there is one within a second of their deaths.
	/// </summary>
	[Fact]
	public void Job15_Level4RunsTimerAndWinsOnceNoBotIsLeft()
	{
		GameObject level = Level("Level4");
		Level4 l = level.AddComponent<Level4>();
		l.lvlData = Hidden();
		l.allPlayerPositions = new[] { Point(-5, 0) };
		l.allEnemyPositions = new[] { Point(10, 0), Point(20, 0) };
		l.Enemies = new[] { Enemy("Bot", "Bot") };
		l.roundTime = 60;
		level.SetActive(true);
		Assert.True(level.GetComponent<TimerScript>().enabled);
		Assert.Equal(60, level.GetComponent<TimerScript>().gameTime);
		Assert.Equal(2, Tagged("Bot"));
		Run(5.1f);
		Assert.False(scene.missionCompletePanel.activeSelf);
		KillAll("Bot");
		Run(1);
		Assert.True(scene.missionCompletePanel.activeSelf);
	}

	/// <summary>
	/// Two girl points and one prefab give two civilians. The player point here is a single object.
	/// </summary>
	[Fact]
	public void Job16_Level5RunsTimerPlacesPlayerAndSpawnsGirlsAndEnemies()
	{
		GameObject level = Level("Level5");
		Level5 l = level.AddComponent<Level5>();
		l.lvlData = Hidden();
		l.PlayerPositions = Point(-5, 0);
		l.girls = new[] { Enemy("Girl", "Civilian") };
		l.allGirlPositions = new[] { Point(1, 1), Point(2, 2) };
		l.allEnemies = new[] { Enemy("Bot", "Bot") };
		l.botsPosition = new[] { Point(10, 0) };
		l.roundTime = 90;
		level.SetActive(true);
		Assert.Equal(90, level.GetComponent<TimerScript>().gameTime);
		Assert.Equal(2, Tagged("Civilian"));
		Assert.Equal(1, Tagged("Bot"));
		Run(0.2f);
		PlayerAtStart();
	}

	/// <summary>
	/// Prefabs are dealt out in turn and wrap around, so three points with two prefabs give A, B,
	/// A.
	/// </summary>
	[Fact]
	public void Job17_Level6GivesEnemiesInTurnAndWinsOnceNoBotIsLeft()
	{
		GameObject level = Level("Level6");
		Level6 l = level.AddComponent<Level6>();
		l.lvlData = Hidden();
		l.enemies = new[] { Enemy("BotA", "Bot"), Enemy("BotB", "Bot") };
		l.AllEnemyPositions = new[] { Point(10, 0), Point(20, 0), Point(30, 0) };
		l.PlayerPosition = Point(-5, 0);
		level.SetActive(true);
		Assert.Equal(new[] { "BotA(Clone)", "BotB(Clone)", "BotA(Clone)" }, GameObject.FindGameObjectsWithTag("Bot").Select(g => g.name));
		Run(0.2f);
		PlayerAtStart();
		KillAll("Bot");
		Run(5);
		Assert.True(scene.missionCompletePanel.activeSelf);
	}

	Level7 Level7(GameObject giant)
	{
		GameObject level = Level("Level7");
		Level7 l = level.AddComponent<Level7>();
		l.lvlData = Hidden();
		l.tank = Enemy("Tank", "Tank");
		l.allTankPos = new[] { Point(0, 30), Point(10, 30), Point(20, 30) };
		l.smallEnemyBots = new[] { EngineHost.Prefab("SmallBot") };
		l.smallBotPos = new[] { Point(5, 5) };
		l.allPlayerPositions = new[] { Point(-5, 0) };
		l.GientRobot = giant;
		l.totNumOfEnemiesNeedToGenerate = 4;
		l.roundTime = 300;
		level.SetActive(true);
		return l;
	}

	static void KillOneTank()
	{
		GameObject.FindGameObjectWithTag("Tank").GetComponent<HealthEnemyBots>().Dead();
	}

	/// <summary>
	/// Here a tank stands on all three points. One small bot arrives within a second of the first
	/// tank's death. The giant appears only after the second. Three seconds later there are three
	/// small bots, and the counter has gone from 4 to 7. The win waits for the giant to be
	/// destroyed.
	/// </summary>
	[Fact]
	public void Job18_Level7GiantAndSmallBotsComeAsTanksFallAndWinNeedsBoth()
	{
		GameObject giant = Hidden();
		Level7 l = Level7(giant);
		Assert.Equal(3, Tagged("Tank"));
		Run(5.1f);
		Assert.Equal(0, Clones("SmallBot"));
		KillOneTank();
		Run(1);
		Assert.Equal(1, Clones("SmallBot"));
		Assert.False(giant.activeSelf);
		KillOneTank();
		Run(1);
		Assert.True(giant.activeSelf);
		Run(3);
		Assert.Equal(3, Clones("SmallBot"));
		Assert.Equal(7, l.totNumOfEnemiesNeedToGenerate);
		Assert.False(scene.missionCompletePanel.activeSelf);
		Object.Destroy(giant);
		Run(1);
		Assert.True(scene.missionCompletePanel.activeSelf);
	}

	/// <summary>
	/// With the giant gone and only one tank dead, there is still no win.
	/// </summary>
	[Fact]
	public void Level7IsNotWonWhileTwoTanksRemainEvenWithGiantGone()
	{
		GameObject giant = Hidden();
		Level7(giant);
		Object.Destroy(giant);
		KillOneTank();
		Run(7);
		Assert.False(scene.missionCompletePanel.activeSelf);
	}

	/// <summary>
	/// Disabled, the timer holds gameTime at 2. Enabled, it fails the mission between 1.9 and 2.1
	/// seconds.
	/// </summary>
	[Fact]
	public void Job19_TimerLosesTheMissionAtZeroOnlyWhileEnabled()
	{
		TimerScript timer = scene.level1.GetComponent<TimerScript>();
		timer.gameTime = 2;
		timer.enabled = false;
		Run(3);
		Assert.Equal(2, timer.gameTime);
		timer.enabled = true;
		Run(1.9f);
		Assert.False(scene.failedPanel.activeSelf);
		Run(0.2f);
		Assert.True(scene.failedPanel.activeSelf);
	}

	GameObject Civilian(float x)
	{
		GameObject civilian = Make("Civilian", new Vector3(x, 0, 0), "Civilian", false);
		Animation anim = civilian.AddComponent<Animation>();
		CivilianAI ai = civilian.AddComponent<CivilianAI>();
		ai.type = CivilianAI.walkOrIdle.walk;
		ai.runSpeed = 10;
		ai.timeDelayToShowWin = 1;
		ai.idleAnimationName = "idle";
		ai.runAnimationName = "run";
		ai.mesgToShowWhenEnemiesDied = "Get in the car";
		CivilianHealth health = civilian.AddComponent<CivilianHealth>();
		health.anim = anim;
		health.totalHealth = 20;
		health.getHitAnimationName = "hit";
		health.deathAnimationName = "death";
		civilian.SetActive(true);
		return civilian;
	}

	/// <summary>
	/// The civilian is the score's target at once, and after about a second it is the indicator's
	/// target with its message shown. Once the car is taken, the civilian runs to within 3 of it,
	/// and the win comes a second later.
	/// </summary>
	[Fact]
	public void Job20_CivilianAsksForCarRunsToItAndWinsAndShowsHits()
	{
		ClearLevel1();
		GameObject civilian = Civilian(10);
		Assert.Same(civilian, scene.score._enemyTargetReference);
		Run(1.05f);
		Assert.Same(civilian, indicatorPointerAI.instance._target);
		Assert.True(scene.messagePanel.activeSelf);
		Assert.Equal("Get in the car", controller.mesgLabel.text);
		civilian.GetComponent<CivilianHealth>().Damage(10);
		Assert.True(civilian.GetComponent<Animation>().IsPlaying("hit"));

		controller.TransformFromOneToAnother();
		Run(4);
		Assert.False(scene.carControllerUI.activeSelf);
		Assert.True(Vector3.Distance(civilian.transform.position, scene.car.transform.position) < 3);
		Assert.False(scene.missionCompletePanel.activeSelf);
		Run(1);
		Assert.True(scene.missionCompletePanel.activeSelf);
		Assert.True(civilian == null);
	}

	/// <summary>
	/// Damage equal to full health plays the death clip. The failure panel comes within 2 seconds,
	/// not at once.
	/// </summary>
	[Fact]
	public void CivilianKilledBeforeRescueLosesTheMission()
	{
		GameObject civilian = Civilian(10);
		civilian.GetComponent<CivilianHealth>().Damage(20);
		Assert.True(civilian.GetComponent<Animation>().IsPlaying("death"));
		Assert.False(scene.failedPanel.activeSelf);
		Run(2);
		Assert.True(scene.failedPanel.activeSelf);
	}

	/// <summary>
	/// Taking 0.4 leaves the bar at 0.6. The next 0.6 fails the mission, and the extra 0.1 adds no
	/// second playerDeath sound. The car follows the same rule.
	/// </summary>
	[Fact]
	public void Job21_PlayerAndCarHealthLowerBarAndLoseOnceAtZero()
	{
		PlayerHealth robot = controller.player.GetComponent<PlayerHealth>();
		robot.DecreasePlayerHealth(0.4f);
		Assert.Equal(0.6f, scene.robotHealthBar.fillAmount, 3);
		Assert.Equal("playerHit", Audio.playedClips.Last().name);
		Assert.False(scene.failedPanel.activeSelf);
		robot.DecreasePlayerHealth(0.6f);
		robot.DecreasePlayerHealth(0.1f);
		Assert.True(scene.failedPanel.activeSelf);
		Assert.Equal(1, Audio.playedClips.Count(c => c.name == "playerDeath"));

		Load(() => { });
		PlayerCarHealth car = scene.car.GetComponent<PlayerCarHealth>();
		car.DecreasePlayerHealth(0.25f);
		Assert.Equal(0.75f, scene.carHealthBar.fillAmount, 3);
		car.DecreasePlayerHealth(0.75f);
		Assert.True(scene.failedPanel.activeSelf);
	}

	/// <summary>
	/// Used as lvlData, which a level must show, and as level 7's giant, which the level must
	/// activate.
	/// </summary>
	GameObject Hidden() { return Make("LevelData", Vector3.zero, "Untagged", false); }

	void PlayerAtStart() { Near(new Vector3(-5, 0, 0), controller.player.transform.position); }
}
