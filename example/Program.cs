// The example: starts the game at InitScene, then reads commands, one a line, until quit or the end of input.
using System;

Host.Boot("playerprefs.txt");
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
	Console.WriteLine("> " + line);
	try
	{
		Host.Do(line);
	}
	catch (Exception e)
	{
		Console.WriteLine("Error: " + e.Message);
	}
}
Host.Do("quit");
