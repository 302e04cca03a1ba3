// The start: dotnet run --project example [-- N], N the build index of the first scene.
using System;
using UnityEngine;

Host.Launch(args.Length > 0 ? int.Parse(args[0]) : 0);
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    Host.Run(line);
}
Application.Quit();
