// The start: dotnet run --project example -- --data DIR
// Builds the Unity project's scenes and prefabs for the engine stand-in, loads the first scene (which hands over to
// Bootstrap, where the game's own start takes over), then reads commands from standard input, one per line, and prints the game's log and each answer.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string data = "save";
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
			else if (args[i].StartsWith("--data=")) data = args[i].Substring("--data=".Length);
			else if (args[i] == "--help" || args[i] == "-h")
			{
				Console.WriteLine("usage: dotnet run --project example -- --data DIR  (then commands on standard input)");
				Console.WriteLine(Commands.Help);
				return 0;
			}
		}

		Host.persistentDataPath = Path.GetFullPath(data);
		Directory.CreateDirectory(Host.persistentDataPath);
		Console.WriteLine("[example] progress is saved in " + Host.persistentDataPath);

		// The first scene of the build (the OBB check) hands over to Bootstrap, where the game's own start takes over.
		GameScenes.Register();
		Application.LoadLevel("Obb");
		for (int i = 0; i < 5; i++) Host.Frame();

		Commands commands = new Commands();
		string line;
		while (!commands.Quit && (line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0) continue;
			if (line.TrimStart().StartsWith("#")) { Console.WriteLine(line); continue; }
			Console.WriteLine("> " + line.Trim());
			string answer = commands.Run(line);
			if (answer.Length > 0) Console.WriteLine(answer);
		}
		if (!commands.Quit) Console.WriteLine(commands.Run("quit"));
		return 0;
	}
}
