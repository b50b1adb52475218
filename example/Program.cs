using System;
using UnityEngine;

/// <summary>Starts the game at the title and hands on one command a line until the input ends or the game quits.</summary>
public static class Program
{
	public static void Main()
	{
		Host host = new Host();
		Console.Write(host.Report());
		string line;
		while (!Engine.Quitting && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Console.Write(host.Do(line));
		}
	}
}
