// The start: plays Unity's player. It loads the game's first scene and reads the commands of
// Player.Command from standard input, one a line.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Player.Start();
		string line;
		while (!Player.IsQuit && (line = Console.ReadLine()) != null)
		{
			string result = Player.Command(line);
			if (result != null)
				Console.Write(result);
		}
		PlayerPrefs.Save();
	}
}
