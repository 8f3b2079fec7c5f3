/*
 * Plays the menu scene from console lines until input ends or the game quits; malformed commands
 * reprint the usage.
 */
using System;

var host = new Host(0);
Console.WriteLine(Host.Usage);
host.Run("look");
string line;
while ((line = Console.ReadLine()) != null)
{
	try
	{
		if (!host.Run(line))
			break;
	}
	catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
	{
		Console.WriteLine(Host.Usage);
	}
}
