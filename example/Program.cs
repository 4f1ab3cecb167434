// Starts the game from its first scene, the menu, and plays typed lines (see README) until the input ends.
using System;

Host.Load ("menu");
Console.WriteLine (Host.Screen ());
for (string line; (line = Console.ReadLine ()) != null;) {
	Host.Run (line);
	Console.WriteLine (Host.Screen ());
}
