// The start of the game: registers the two scenes, loads MainMenu and runs typed commands
// (one a line) from standard input until `quit`, the end of input or the menu's Quit.
// An optional argument names the PlayerPrefs file (default: playerprefs.txt).
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		if (args.Length > 0) PlayerPrefs.FilePath = args[0];
		Scenes.Register();
		Engine.LoadScene("MainMenu");
		Engine.Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Engine.Log("> " + line);
			if (!Commands.Execute(line)) break;
		}
	}
}
