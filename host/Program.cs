// The start: plays the Unity player's part. Builds the first scene, then reads typed commands.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		string data = "save";
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--data") data = args[i + 1];
		GameHost host = new GameHost(data, Console.Out);
		string line;
		while (!host.HasQuit && (line = Console.ReadLine()) != null)
			host.Execute(line);
		host.Quit();
		return 0;
	}
}
