// The start: the example plays Unity's part as host, reading a player's commands one a line.
using System;
using UnityEngine;

Host.Boot();
Engine.Frame();
Console.Write("> ");
for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit"; Console.Write("> "))
    Host.Run(line);
PlayerPrefs.Save();
