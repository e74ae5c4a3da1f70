// Starts the game and reads host commands from standard input, one a line, until it ends.
using System;
using UnityEngine;

Host.Start();
string line;
while ((line = Console.ReadLine()) != null)
{
	string[] word = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (word.Length == 0) continue;
	Console.WriteLine("> " + line.Trim());
	switch (word[0])
	{
		case "frames": Host.Frames(int.Parse(word[1])); break;
		case "down": Input.SetMouseButton(0, true); break;
		case "up": Input.SetMouseButton(0, false); break;
		case "click": Host.Click(word[1], word.Length > 2 ? int.Parse(word[2]) : 1); break;
		case "touch": Host.Touch(word[1]); break;
		case "leave": Host.Leave(word[1]); break;
		case "show": Host.Show(); break;
		default: Console.WriteLine("commands: frames N, down, up, click NAME [N], touch NAME, leave NAME, show"); break;
	}
}
