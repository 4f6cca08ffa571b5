using UnityEngine;
using System;

/// <summary>
/// The start: builds the scene, then runs the commands read from standard input, one a line, until the
/// input ends or the game quits.
/// </summary>
public static class Program
{
	public static void Main()
	{
		GameScene scene = new GameScene();
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0)
				continue;
			Console.WriteLine("> " + line);
			if (!scene.Command(line))
				Console.WriteLine("Unknown command: " + line);
		}
		if (Application.hasQuit)
			Console.WriteLine("The game quit.");
	}
}
