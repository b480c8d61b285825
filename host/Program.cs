// Entry point: boots the game at the Preloader scene, then runs typed commands from standard input, one a line.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		GameHost.Boot();
		Console.WriteLine("ready (scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "); type help for commands");
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string output = GameHost.Execute(line);
			if (output.Length > 0) Console.WriteLine(output);
		}
		Engine.Quit();
	}
}
