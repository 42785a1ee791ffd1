// Test helpers: a fresh start in the example's gameplay scene, frames, and what the game printed.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable
{
	public void Dispose() { Assert.DoesNotContain("Exception", Printed); }
	protected GamePlayScene scene;
	protected RobotControllerManager controller;
	StringWriter output;

	protected SceneTest() { Load(() => { }); }

	// Starts afresh with what the setup saves or sets before the scene loads.
	protected void Load(Action setup)
	{
		EngineHost.Reset();
		Console.SetOut(output = new StringWriter()); Console.SetError(output);
		setup();
		scene = new GamePlayScene();
		controller = scene.controller;
		EngineHost.Frame(0.02f);
	}

	protected string Printed { get { return output.ToString(); } }

	protected static void Run(float seconds) { EngineHost.Run(seconds); }

	protected static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual); }

	protected static int Count<T>() where T : Component { return UnityEngine.Object.FindObjectsOfType<T>().Length; }

	protected static int Count<T>(Func<T, bool> match) where T : Component { return System.Linq.Enumerable.Count(UnityEngine.Object.FindObjectsOfType<T>(), match); }

	protected GameObject Make(string name, Vector3 position, string tag = "Untagged")
	{
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.position = position;
		return g;
	}
}
