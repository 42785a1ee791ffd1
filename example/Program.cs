// The engine's part, not the game: builds the gameplay scene, runs its frames with the player
// firing at Level 1's tank, delivers each bullet's hit as the physics engine would, and prints what
// the game's scripts made of it.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		EngineHost.Reset();
		GamePlayScene scene = new GamePlayScene();
		HealthEnemyBots tank = scene.tank.GetComponent<HealthEnemyBots>();
		EngineHost.Frame(0.02f);
		scene.controller.Ok_obj();
		float health = tank.totalHealth;
		Console.WriteLine("Tank health: " + health);
		for (int frame = 0; frame < 1000 && !scene.missionCompletePanel.activeSelf; frame++)
		{
			if (scene.tank && !ButtonClicks.isFireBtnPressed) scene.controller.Fire();
			scene.BulletsHit(scene.tank);
			if (tank.totalHealth != health) Console.WriteLine("Tank health: " + (health = tank.totalHealth));
			EngineHost.Frame(0.02f);
		}
		Console.WriteLine("Tank destroyed: " + (scene.tank == null));
		Console.WriteLine("Mission complete panel open: " + scene.missionCompletePanel.activeSelf);
		Console.WriteLine("EarnedCoins: " + PlayerPrefs.GetInt("EarnedCoins"));
		Console.WriteLine("NoOfLevelsCleared: " + PlayerPrefs.GetInt("NoOfLevelsCleared"));
	}
}
