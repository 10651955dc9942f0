// The start: boots the game and reads one command a line from standard input until `quit` or end of input.
using System;

public static class Program
{
	public static void Main()
	{
		Host.Boot();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line == "quit") break;
			if (line.Length == 0) continue;
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			string output = Host.Execute(line);
			if (output.Length > 0) Console.WriteLine(output);
		}
	}
}
