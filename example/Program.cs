using System;

/// <summary>
/// Starts the game at the menu scene (or at the scene and ManagerInit mode given on the command
/// line), then reads one command a line from standard input until quit or end of input.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Host.Start(args.Length > 0 ? args[0] : Host.menuScene, args.Length > 1 ? args[1] : string.Empty);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string output = Host.Command(line);
			if (output == null)
				break;
			if (output.Length > 0)
				Console.WriteLine(output);
		}
		// As Unity's player quits: every object is destroyed, then the process ends with any
		// thread the scripts left running.
		UnityEngine.Engine.Reset();
		Environment.Exit(0);
	}
}
