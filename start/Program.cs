// The start: does the host's part of the game in a console. It loads MainMenu, then reads one
// command a line from standard input until it ends (see Commands.cs and the README).
using UnityEngine;

Engine.Begin("playerprefs.json");
Scenes.Register();
Engine.Load("MainMenu");
string line;
while ((line = Console.ReadLine()) != null)
{
	try
	{
		Commands.Run(line);
	}
	catch (Exception e)
	{
		Console.WriteLine(e.GetType().Name + ": " + e.Message);
	}
}
