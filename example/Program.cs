// Reads the commands, one a line, until quit, the end of input or the game's own Quit.
using System;

GameStart.Begin();
string line;
while ((line = Console.ReadLine()) != null)
{
	if (Console.IsInputRedirected)
		Console.WriteLine("> " + line);
	if (!GameStart.Run(line))
		return;
}
GameStart.Run("quit");
