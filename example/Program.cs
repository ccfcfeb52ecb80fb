// The host's part: start options, the Intro scene, then one command a line from standard input until its end.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--platform") Application.platform = Enum.Parse<RuntimePlatform>(args[i + 1]);
			if (args[i] == "--os") SystemInfo.operatingSystem = args[i + 1];
			if (args[i] == "--store") Scenes.store = Enum.Parse<AppSStore>(args[i + 1]);
			if (args[i] == "--language") Application.systemLanguage = Enum.Parse<SystemLanguage>(args[i + 1]);
		}
		if (Scenes.store == AppSStore.Unlocked) { Console.Error.WriteLine("--store Unlocked is not offered: no start option unlocks the game"); Environment.Exit(1); }
		Scenes.Start();
		string line;
		while ((line = Console.ReadLine()) != null && !Application.isQuitting)
			try { Commands.Run(line); }
			catch (Exception e) { Console.WriteLine("Error: " + e.GetBaseException().Message.Split('\n')[0]); }
		Host.Quit();
	}
}
