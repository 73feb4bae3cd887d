// The start: a console host that plays the Unity engine's part with the plain stand-in in stubs/.
// It builds the scenes, then runs one typed command a line until the input ends or Quit is clicked.
using System;
using UnityEngine;

Scenes.Register();
Engine.Start(0);
Console.WriteLine(Commands.Status());
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    Commands.Run(line);
    Console.WriteLine(Commands.Status());
}
