// Test helpers: a fresh start in the example's gameplay scene, frames, and what the game printed.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable
{
	protected GamePlayScene scene;
	protected RobotControllerManager controller;
	StringWriter output;

	protected SceneTest() { Load(() => { }); }

	// Starts afresh with what the setup saves or sets before the scene loads, and what built adds to
	// the scene before it starts.
	protected void Load(Action setup, Action built = null)
	{
		EngineHost.Reset();
		Console.SetOut(output = new StringWriter());
		Console.SetError(output);
		setup();
		scene = new GamePlayScene();
		controller = scene.controller;
		if (built != null) built();
		Frame();
	}

	// No script threw in the frames the test ran.
	public void Dispose() { Assert.DoesNotContain("Exception", Printed); }

	protected string Printed { get { return output.ToString(); } }

	protected static void Run(float seconds) { EngineHost.Run(seconds); }

	protected static void Frame() { EngineHost.Frame(0.02f); }

	protected AudioSource Audio { get { return scene.listener.GetComponent<AudioSource>(); } }

	protected static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual); }

	protected static int Count<T>() where T : Component { return UnityEngine.Object.FindObjectsOfType<T>().Length; }

	protected static int Clones(string name) { return System.Linq.Enumerable.Count(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == name + "(Clone)"); }

	// Inactive, an object waits until its parts are set.
	protected GameObject Make(string name, Vector3 position = default(Vector3), string tag = "Untagged", bool active = true)
	{
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.position = position;
		g.SetActive(active);
		return g;
	}

	protected void ClearLevel1()
	{
		UnityEngine.Object.Destroy(scene.level1);
		UnityEngine.Object.Destroy(scene.tank);
		Frame();
	}
}
