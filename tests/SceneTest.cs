using UnityEngine;
using System;
using System.IO;
using System.Linq;
using Xunit;

// The engine stand-in keeps its scene in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh scene, as the start builds it, and reads what it prints.
/// </summary>
public abstract class SceneTest
{
	protected GameScene scene;
	protected StringWriter output = new StringWriter();

	protected SceneTest()
	{
		Console.SetOut(output);
		Build("en_US.UTF-8");
	}

	protected Game game
	{
		get
		{
			return scene.flow.game;
		}
	}

	protected void Build(string language)
	{
		Environment.SetEnvironmentVariable("LANG", language);
		scene = new GameScene();
	}

	protected void Do(params string[] commands)
	{
		foreach (string command in commands)
			Assert.True(scene.Command(command), command);
	}

	protected string[] Screens()
	{
		return scene.Look().Split('\n')[0].Substring("Screens: ".Length).Split(", ", StringSplitOptions.RemoveEmptyEntries);
	}

	/// <summary>
	/// Plays a run from the title until the results open.
	/// </summary>
	protected void RunToResults(string button = "play")
	{
		Do("wait 2", button);
		while (!scene.flow.resultscreen.gameObject.activeSelf)
			Engine.Step(1f / 60f);
	}

	protected float Distance()
	{
		return game.obstableSpawner.totalDistance;
	}
}
