// The example host: plays Unity's part for the scripts in src/. It loads a level of the build list,
// runs frames on typed commands and prints what the GUI drew.
using System;
using UnityEngine;

public class Program
{
	public static void Main(string[] args)
	{
		// With no argument the scene Level1 is loaded.
		LevelScene.Load(args.Length > 0 ? args[0] : "Level1");
		string line;
		while((line = Console.ReadLine()) != null)
		{
			// Empty entries are dropped, so a blank line yields no words and Run refuses it.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Bad numbers, unknown key names and missing arguments throw one of the caught
			// exceptions and are reported like an unknown command, which keeps the loop running.
			try
			{
				if(!Run(words))
					Console.WriteLine("not a command: " + line);
			}
			catch(Exception error) when(error is FormatException || error is ArgumentException || error is IndexOutOfRangeException)
			{
				Console.WriteLine("not a command: " + line);
			}
		}
	}

	static bool Run(string[] words)
	{
		switch(words.Length > 0 ? words[0] : "")
		{
			case "step":
				// step N runs N frames of 0.1 s and then prints the last one; step alone runs one,
				// and a count below 1 runs none and only prints.
				for(int frame = words.Length > 1 ? int.Parse(words[1]) : 1; frame > 0; frame--)
					Host.Frame(0.1f);
				Console.WriteLine(LevelScene.Describe());
				return true;
			case "key":
				// Host clears key and click after each frame, so these apply to the next step
				// only.
				Host.key = Enum.Parse<KeyCode>(words[1]);
				return true;
			case "click":
				Host.click = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
				return true;
			case "pref":
				// With a value the pref is written first; either way its current value is printed,
				// 0 when unset.
				if(words.Length > 2)
					PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
				Console.WriteLine(words[1] + "=" + PlayerPrefs.GetInt(words[1]));
				return true;
			case "health":
				GameController.playerHealth = float.Parse(words[1]);
				return true;
			case "score":
				GameController.Score = int.Parse(words[1]);
				return true;
			case "ammo":
				GunJS.bulletCount = int.Parse(words[1]);
				GunJS.bulletCapacity = int.Parse(words[2]);
				return true;
			case "hit":
				StaticEnemyAI.isDrawBloodTexture = true;
				return true;
			case "player":
				if(LevelScene.activation == null)
					return false;
				LevelScene.activation.player.position = new Vector3(float.Parse(words[1]), float.Parse(words[2]), float.Parse(words[3]));
				return true;
		}
		return false;
	}
}
