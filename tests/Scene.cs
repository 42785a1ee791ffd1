// Test helpers: a fresh start in the example's gameplay scene, frames, and what the game printed.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
	protected GamePlayScene scene;
	protected RobotControllerManager controller;
	StringWriter output = new StringWriter();

	protected SceneTest()
	{
		EngineHost.Reset();
		Console.SetOut(output);
		scene = new GamePlayScene();
		controller = scene.controller;
		EngineHost.Frame(0.02f);
	}

	protected string Printed { get { return output.ToString(); } }

	protected static void Run(float seconds) { EngineHost.Run(seconds); }
}
