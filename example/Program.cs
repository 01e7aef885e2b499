// Starts the game as the engine would: registers the scenes, opens the one named (the Lobby when
// none is), then reads a command a line until the input ends, printing the screen after each.
using System;

Scenes.Register();
Host.Open(args.Length > 0 ? args[0] : "Lobby");
Host.Show();
for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
{
    Host.Command(line);
    Host.Show();
}
