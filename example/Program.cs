// Starts the game on an 800x480 screen at MainMenu and plays the commands read, one a line.
using System;

public static class Program
{
	public static void Main()
	{
		var host = new Host();
		Console.WriteLine(Host.Help);
		Console.Write(host.Report());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line == "" || line.StartsWith("#")) continue;
			if (line == "quit") break;
			Console.WriteLine("> " + line);
			Console.Write(host.Run(line));
		}
	}
}
