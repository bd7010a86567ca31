// The start: plays the Unity player's part. It registers the scene layouts and prefabs, sets the
// player settings, loads "menu" and then runs the typed commands (see Commands.cs and README.md).
using System;
using UnityEngine;

static class Program
{
    static void Main(string[] args)
    {
        Debug.isDebugBuild = Array.IndexOf(args, "--debug") >= 0;
        Scenes.Open();
        Console.WriteLine("Scene menu loaded. Commands: click NAME, tap, wait S, enter A B, exit A B, collide A B, move NAME X Y Z, touch X Y, drag X Y, release, press NAME, lift NAME, key K, show, quit");
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            Commands.Run(line);
    }
}
